/*
 * Moves an obstacle along local X by moveSpeed each frame with wraparound, and sends PlayerDamage
 * to any Player-tagged collider that enters its trigger.
 */
using UnityEngine;

public class DamageObject : Photon.MonoBehaviour {
	public float moveSpeed;

	private float nowX;
	private float nowY;
	private float nowZ;
	// Use this for initialization
	void Start () {
		nowZ = transform.localPosition.z;
		nowX = transform.localPosition.x;
		nowY = transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		nowX += moveSpeed;

		// Past either edge the object jumps to the other, so an x of -10.2 becomes 10.
		if (nowX < -10) {
			nowX = 10;
		}
		if (nowX > 10) {
			nowX = -10;
		}

		gameObject.transform.localPosition = new Vector3 (nowX,nowY,nowZ);
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log ("GoalObject:OnTriggerEnter");
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("PlayerDamage");		
		}
	}

	public void SetSpeed(float speed){
		moveSpeed = speed;
	}
}
