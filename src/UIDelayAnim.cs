using UnityEngine;

public class UIDelayAnim : MonoBehaviour {

    public float delayTime;
    private bool flagCount = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        //時間が経ったらアニメーション開始

        if (flagCount)
        {
            // Plays once the countdown goes below zero, then stops counting.
            if (delayTime < 0)
            {
                gameObject.animation.Play();
                flagCount = false;
            }

           // Runs in the same frame as the check, so it always counts down while active.
           delayTime -= Time.deltaTime;
        }
	
	}
}
