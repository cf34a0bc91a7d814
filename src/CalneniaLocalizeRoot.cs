using UnityEngine;

public class CalneniaLocalizeRoot : MonoBehaviour {

    private bool isEnglish;
    public bool isEnglishMode;
	/// <summary>
	/// Runs in Awake so the flag is ready before other scripts' Start reads it.
	/// </summary>
	void Awake () {

        //スマホ環境と日本の言語チェック
        if ("Japanese" != Application.systemLanguage.ToString())
        {
            isEnglish = true;
            
        }
        else
        {
            isEnglish = false;
        }
        //言語を変更するときは、変数に外部注入する。
        if(isEnglishMode){
			// isEnglishMode forces English even on a Japanese device; it can never force Japanese.
			isEnglish = true;
		}

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns true for English, false for Japanese.
    /// </summary>
    public bool GetLocalize()
    {
        return isEnglish;
    }

}
