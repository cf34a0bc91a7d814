/*
 * Shows or hides banner slot 0 at scene start, as hideFlag chooses, through a component that Start
 * finds by object name. Show requests the banner after a 0.1-second coroutine wait; Hide acts at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CalneniaAdManager : MonoBehaviour {
	public bool hideFlag;

	GameObject adfuriObj;
	AdfurikunUtility adfuri;

	// Use this for initialization
	void Start () {
		adfuriObj = GameObject.Find ("AdfurikunUtility");
		adfuri = adfuriObj.GetComponent<AdfurikunUtility> ();

		if (hideFlag) {
			Hide();
		}else{
			Show();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Show(){
		StartCoroutine (AdShow());
	}

	IEnumerator AdShow(){
		yield return new WaitForSeconds (0.1f);
		adfuri.showBannerAd (0);
	}

	public void Hide(){
		adfuri.hideBannerAd (0);
	}
}
