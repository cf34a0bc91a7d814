using UnityEngine;

public class calneniaScreenCapture : MonoBehaviour {
	
	public int captureSize;

	// Use this for initialization
	void Start () {
		
		// Survives scene loads so the capture key works in every scene.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.C))
        {
			// captureSize is the supersize factor. Files are named by the time since start-up, so
			// each shot keeps its own file.
			Application.CaptureScreenshot(Time.realtimeSinceStartup.ToString() + ".png", captureSize);
		}
	}
}
