using UnityEngine;

public class CalneniaChartBoost : MonoBehaviour {
	public string CB_APP_ID_ANDROID;
	public string CB_APP_SIG_ANDROID;
	
	public string CB_APP_ID_IOS;
	public string CB_APP_SIG_IOS;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Init runs on every enable and destroy on every disable, so re-enabling this object starts
	/// Chartboost again.
	/// </summary>
	void OnEnable()
	{
		// charboostの初期化
		Chartboost.CBBinding.init(CB_APP_ID_ANDROID,CB_APP_SIG_ANDROID);
		// more appのキャッシュ
		Chartboost.CBBinding.cacheMoreApps();
		
	}
	
	/// <summary>
	/// Passes each pause and resume of the app on to Chartboost.
	/// </summary>
	void OnApplicationPause(bool paused)
	{   
		// app pauseのcharboostへの通知
		Chartboost.CBBinding.pause(paused);
	}
	
	void OnDisable()
	{
		// charboostの終了処理
		Chartboost.CBBinding.destroy();
	}


	// インタースティシャル広告の表示
	public void ShowInterstitial(){
		Chartboost.CBBinding.showInterstitial (null);
	}

	public void ShowMoreGames(){
		Chartboost.CBBinding.showMoreApps ();
	}

}
