// Stand-ins for the ad SDKs: the Adfurikun banner, the AdMob interstitial and Chartboost. There is
// no ad network here: each call is logged and keeps its state.
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
	public Dictionary<int, bool> bannerShown = new Dictionary<int, bool>();

	public void showBannerAd(int adId) {
		bannerShown[adId] = true;
		Debug.Log("Adfurikun: banner " + adId + " shown");
	}

	public void hideBannerAd(int adId) {
		bannerShown[adId] = false;
		Debug.Log("Adfurikun: banner " + adId + " hidden");
	}
}

public class AdmobManager : MonoBehaviour {
	public bool loaded, showing;
	GameObject callbackObj;
	string callbackMethod;

	public void SetInterstitialCallbackObj(GameObject obj, string methodName) {
		callbackObj = obj;
		callbackMethod = methodName;
	}

	public void RequestInterstitial() {
		loaded = true;
		Debug.Log("AdMob: interstitial loaded");
	}

	/// <summary>
	/// Showing only changes the flags; showing stays true until the host calls CloseInterstitial,
	/// so the callback fires only then.
	/// </summary>
	public void ShowInterstitial() {
		if (!loaded) return;
		loaded = false;
		showing = true;
		Debug.Log("AdMob: interstitial shown");
	}

	// The host's call, for the user who closes the interstitial.
	public void CloseInterstitial() {
		if (!showing) return;
		showing = false;
		Debug.Log("AdMob: interstitial closed");
		callbackObj.SendMessage(callbackMethod);
	}
}

namespace Chartboost {
	public static class CBBinding {
		public static bool initialized, moreAppsCached, paused;
		public static string shown;

		public static void init(string appId, string appSignature) {
			initialized = true;
			Debug.Log("Chartboost: init " + appId);
		}

		public static void cacheMoreApps() {
			moreAppsCached = true;
			Debug.Log("Chartboost: more apps cached");
		}

		public static void pause(bool pause) {
			paused = pause;
			Debug.Log("Chartboost: pause " + pause);
		}

		public static void destroy() {
			initialized = false;
			Debug.Log("Chartboost: destroyed");
		}

		public static void showInterstitial(string location) {
			shown = "interstitial";
			Debug.Log("Chartboost: interstitial shown");
		}

		public static void showMoreApps() {
			shown = "more apps";
			Debug.Log("Chartboost: more apps shown");
		}
	}
}
