using UnityEngine;

public class ResetSaveData : MonoBehaviour {

    public string saveName;
    public int startNum;
	// Use this for initialization
	void Start () {
        // Runs on every start, overwriting any saved value.
        PlayerPrefs.SetInt(saveName, startNum);
	}
}
