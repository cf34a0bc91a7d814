using UnityEngine;

public class UIRetry : MonoBehaviour {

    //ボタン押下時の送信先
    public CalneniaRandomMatchmaker matchMaker;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //ボタン押下したら、送信する
    void OnClick()
    {
        // Forwards the retry press to the matchmaker's reset.
        matchMaker.GameReset();
    }
}
