using UnityEngine;

public class CalneniaFlagOn : MonoBehaviour {

    public string flagName;
    public int flagInput;
	// Use this for initialization
	void Start () {
        // Runs once per load, overwriting the key with flagInput each time the object starts.
        PlayerPrefs.SetInt(flagName, flagInput);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
