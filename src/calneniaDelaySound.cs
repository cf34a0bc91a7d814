using UnityEngine;

public class calneniaDelaySound : MonoBehaviour {

    public float delayTime;
    private bool flag = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        //一度だけ再生する
        if (flag)
        {
            // Plays only once the countdown drops below zero, so a delay of 0 still waits one
            // frame.
            if (delayTime < 0)
            {
                gameObject.audio.Play();
                // Clearing the flag stops both the countdown and any replay.
                flag = false;
            }
            else
            {
                delayTime -= Time.deltaTime;
            }
        }
	}
}
