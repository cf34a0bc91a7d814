/*
 * Turns on result-screen voice objects: kekkaVoice for a Japanese locale and, when the
 * calneniaNewRecord flag is 1, an effect plus a language-specific new-record object 1.25 seconds
 * later. The locale comes from java.util.Locale on Android.
 */
using UnityEngine;
using System.Collections;

public class calneniaResultVoice : MonoBehaviour {

    public GameObject kekkaVoice;
    public GameObject newRecordJp;
    public GameObject newRecordEn;
    public GameObject effect;
    private string language;
	// Use this for initialization
	void Start () {

        //結果が出ましたよ。
        language = Application.systemLanguage.ToString();

        // JavaClassとやらの取得
        AndroidJavaClass localeClass = new AndroidJavaClass(
            "java/util/Locale");
        // getDefault()を取得
        AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>(
            "getDefault");
        // その中のgetLanguage()を取得
        language = defaultLocale.Call<string>("getLanguage");

        // Maps the code ja to Japanese so that both checks compare against the same name.
        if(language == "ja")
        {
            language = "Japanese";
        }

        if ("Japanese" == language)
        {
            kekkaVoice.SetActive(true);
        }

        if (1 == PlayerPrefs.GetInt("calneniaNewRecord", 0))
        {
            StartCoroutine("playNewVoice");
            // Clears the flag at once, so the new-record voice plays for this one result showing
            // only.
            PlayerPrefs.SetInt("calneniaNewRecord", 0);
        }

        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator playNewVoice() {

        yield return new WaitForSeconds(1.25f);

        effect.SetActive(true);

        if ("Japanese" != language)
        {

            newRecordEn.SetActive(true);
        }
        else
        {
            newRecordJp.SetActive(true);
        }
    }
}
