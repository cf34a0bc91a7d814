using UnityEngine;

public class CalneniaRandomAnimSpeed : MonoBehaviour {
	
	public string animName;
	public float minSpeed;
	public float maxSpeed;
	
	// Use this for initialization
	void Start () {
		// The animation clip named animName must exist on this object, or the indexer finds
		// nothing.
		gameObject.animation[animName].speed = Random.Range(minSpeed,maxSpeed);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
