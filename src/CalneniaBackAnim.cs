using UnityEngine;

public class CalneniaBackAnim : MonoBehaviour {
	
	public Animation animObj;
	public string animName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Home, Escape and Menu all count as back; Escape is the Android back key.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
			animObj.Play(animName);
		}
	}
}
