using UnityEngine;

public class CalneniaPlayerCamera : MonoBehaviour {
	public GameObject playerObj;
	public Vector3 offset;
	bool cameraMove = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (cameraMove) {
			// Follows height only; x and z stay at the offset, and following stops below y -390.
			if (playerObj.transform.position.y > -390) {
				transform.position = new Vector3 (offset.x, playerObj.transform.position.y + offset.y, offset.z);
			}
		}
	}

	public void SetPlayer(GameObject player){
		playerObj = player;
		cameraMove = true;
	}
}
