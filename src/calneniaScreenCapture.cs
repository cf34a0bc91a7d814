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
			// captureSize is the supersize factor. Naming files by the frame time can repeat a
			// name and overwrite an earlier shot.
			Application.CaptureScreenshot(Time.deltaTime.ToString() + ".png", captureSize);
		}
	}
}
