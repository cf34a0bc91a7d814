using UnityEngine;

public class DummyFloor : MonoBehaviour {
	public GameObject effect;
	public AudioSource se;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log ("GoalObject:OnTriggerEnter");
		// On touching a player the floor shows its effect, plays its sound and disables itself.
		if (other.gameObject.tag == "Player") {
			effect.SetActive(true);
			se.Play();
			gameObject.SetActive(false);
		}

	}
}
