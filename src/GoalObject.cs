using UnityEngine;

public class GoalObject : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log ("GoalObject:OnTriggerEnter");
		// Only Player-tagged objects reach the goal; Power or Untagged players are ignored.
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("GoalPlayer");		
		}
		
	}
}
