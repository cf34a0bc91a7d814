using UnityEngine;

public class GameCenterStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// The success branch is empty; only a failure is logged.
    /// </summary>
    void ProcessAuthentication(bool success)
    {

        if (success)
        {
            
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }

    }

}
