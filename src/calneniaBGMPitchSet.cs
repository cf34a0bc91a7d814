/*
 * At start, sets the pitch of the persistent BGM object, found by its clone name, if that object
 * exists.
 */
using UnityEngine;

public class calneniaBGMPitchSet : MonoBehaviour {
	
	public float newPitch;

	// Use this for initialization
	void Start () {
		//BGMの変更
        GameObject audioChange = GameObject.Find("_BGM(Clone)");

		if(audioChange != null){
	       AudioSource changingAudio = audioChange.GetComponent<AudioSource>();
	        changingAudio.pitch = newPitch;
		}
	}
}
