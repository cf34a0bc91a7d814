using UnityEngine;

public class CalneniaBackScene : MonoBehaviour {
	
	public string sceneName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Home, Escape and Menu all load sceneName, so this object acts as the back key.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            Application.LoadLevel(sceneName);
        }
	}
}
