using UnityEngine;

public class CalneniaDamageObjManager : MonoBehaviour {
	public DamageObject[] damageObjects;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every listed hazard gets the same speed; a null entry throws.
	/// </summary>
	public void SetSpeed(float speed){
		foreach (DamageObject obj in damageObjects) {
			obj.SetSpeed(speed);		
		}
	}
}
