using UnityEngine;

public class UIGameStart : MonoBehaviour {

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
        // Forwards the button press to the matchmaker; matchMaker must be assigned in the
        // inspector.
        matchMaker.UIGameStart();
        
    }
}
