using UnityEngine;

public class CalneniaAutoRot : MonoBehaviour {

    public Vector3 rot;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // rot is in degrees per second, because it is scaled by frame time.
        transform.Rotate(rot*Time.deltaTime);
	}
}
