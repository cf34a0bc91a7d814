using UnityEngine;

public class SetFPS : MonoBehaviour {

	public int fps;
	// Use this for initialization
	void Start () {

		// The target rate is set once at start for the whole application.
		Application.targetFrameRate = fps;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
