/*
 * At start, turns on either the Japanese or the English audio object, based on the device locale
 * language read through Android's java.util.Locale.
 */
using UnityEngine;

public class calneniaAudioLocalize : MonoBehaviour {

    public GameObject audioJPN;
    public GameObject audioENG;
    private string language;

	// Use this for initialization
	void Start () {

        language = Application.systemLanguage.ToString();

        // JavaClassとやらの取得
        AndroidJavaClass localeClass = new AndroidJavaClass(
            "java/util/Locale");
        // getDefault()を取得
        AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>(
            "getDefault");
        // その中のgetLanguage()を取得
        language = defaultLocale.Call<string>("getLanguage");

        // The Java call returns codes such as ja, so ja is mapped to the Unity language name
        // before the check. Any other code, such as en, turns on audioENG.
        if(language == "ja")
        {
            language = "Japanese";
        }

        if ("Japanese" != language)
        {
            audioENG.SetActive(true);
        }
        else
        {
            audioJPN.SetActive(true);
        }
        
	}
}
