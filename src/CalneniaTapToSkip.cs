using UnityEngine;

public class CalneniaTapToSkip : MonoBehaviour {

    public string nextScene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Fires on the release of a tap or left click, not on the press.
        if (Input.GetMouseButtonUp(0))
        {
            Application.LoadLevel(nextScene);
        }
	}
}
