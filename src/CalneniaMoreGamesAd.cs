/*
 * On click, opens a list of more games. Any system language other than Japanese goes to the
 * CalneniaChartBoost component; Japanese creates a native Android controller and shows it with the
 * current Unity activity.
 */
using UnityEngine;

public class CalneniaMoreGamesAd : MonoBehaviour {
	public CalneniaChartBoost chartBoost;

	string language;
	string GameFeatIos = "YOUR_GAMEFEAT_APP_ID"; //ios版のgamefeatのアプリリストのアプリのID
	// Use this for initialization
	void Start () {

		// The inspector reference is replaced only when an object named ChartBoostManager exists;
		// otherwise chartBoost keeps whatever value was assigned.
		GameObject chartBoostManager = GameObject.Find ("ChartBoostManager");
		if (chartBoostManager != null) {
			chartBoost = chartBoostManager.GetComponent <CalneniaChartBoost>();		
		}

		language = Application.systemLanguage.ToString ();
	}

	public void OnClick(){

		if ("Japanese" != language) {
			chartBoost.ShowMoreGames ();	
		}else{
			
		// AndroidJavaObjectのインスタンスを生成
		AndroidJavaObject gameFeatObj = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		
		// UnityPlayerクラスからcurrentActivityインスタンス取得
		AndroidJavaClass contextClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = contextClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		gameFeatObj.Call("show", currentActivity);
		}
	}
}
