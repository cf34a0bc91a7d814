using UnityEngine;

public class UIButtonReview : MonoBehaviour {

    //ボタン押下時の送信先
    public string urlEnglish;
    public string urlJapan;
    public string urlAndroid;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //ボタン押下したら、送信する
    void OnClick()
    {
        Review();
    }

    //レビュー画面へ飛ばす。
    public void Review()
    {

        // Only the Android address is opened; the English and Japanese fields are not read.
        Application.OpenURL(urlAndroid);
    }

}
