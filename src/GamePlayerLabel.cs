/*
 * Keeps a UI label above the player object that shares its owner ID and shows that player's name
 * to everyone. Start binds the label, or destroys it if no player matches; LateUpdate then
 * projects the player's position into UI space. The owner broadcasts its stored name after one
 * second through an RPC numbered by owner ID.
 */
using UnityEngine;
using System.Collections;

public class GamePlayerLabel : Photon.MonoBehaviour {
	// label that will follow the target
	public Transform target;

	private Transform mTrans;
	private Camera mGameCam;
	private Camera mUICam;
	private Vector3 mPos;

	private GameObject player;
	UILabel myLabel;

	bool moveOk = false;
	bool mVisible = true;
	void Start () {
		transform.parent = GameObject.Find ("GamePlayerLabelRoot").transform;

		// Finds the object that CalneniaPlayerControl names "player" plus owner ID; the label
		// first reads like "2P".
		SetPlayer(GameObject.Find("player"+photonView.ownerId.ToString()),photonView.ownerId.ToString()+"P");
		// Without a matching player the label removes itself before the cameras are looked up.
		target = player == null ? null : player.transform;
		if (target == null) {
			Destroy(gameObject);
			return;
		}

		mTrans = transform;
		mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);

	}

	void LateUpdate () {
		if (moveOk) {
			if (target == null) {
				Destroy(gameObject);
				return;
			}
			mPos = mGameCam.WorldToViewportPoint(target.position);
			// The 0.09 viewport lift places the label above the player. Values off screen are held
			// at 0.02 or 0.98, e.g. 0.96 lifts to 1.05 and becomes 0.98.
			mPos = new Vector3(mPos.x,mPos.y + 0.09f,mPos.z);

			if(mPos.y < 0.0f)
				mPos = new Vector3(mPos.x,0.02f,mPos.z);
			if(mPos.y > 1.0f)
				mPos = new Vector3(mPos.x,0.98f,mPos.z);

			if (mVisible) {
				mPos = mUICam.ViewportToWorldPoint (mPos);
				mPos.z = 0f;
				mTrans.position = mPos;
			} 
		}
	}
	
	public void SetPlayer(GameObject playerObj,string name){
		myLabel = gameObject.GetComponent<UILabel>();
		player = playerObj;
		myLabel.text = name;

		if (photonView.isMine) {
			myLabel.color = new Color(0,1,0);
			StartCoroutine(SetPlayerName());
		}
		
		moveOk = true;
	}


	IEnumerator SetPlayerName(){
			yield return new WaitForSeconds (1);
			// RPC methods exist only for owner IDs 1 to 4. The name falls back to PLAYER when none
			// is stored.
			photonView.RPC ("Player" + photonView.ownerId.ToString () + "Name", PhotonTargets.All, PlayerPrefs.GetString("playerName","PLAYER"));
			Debug.Log ("photonView.ownerId.ToString():" + photonView.ownerId.ToString ());
	}

	[RPC]
	void Player1Name (string name)
	{
		if (player.name == "player1") {
			myLabel.text = name;
		}
		Debug.Log("Player0Name");
	}
	
	[RPC]
	void Player2Name (string name)
	{
		if (player.name == "player2") {
			myLabel.text = name;
		}
		Debug.Log("Player1Name");
	}
	
	[RPC]
	void Player3Name (string name)
	{
		if (player.name == "player3") {
			myLabel.text = name;
		}
		Debug.Log("Player2Name");
	}
	
	[RPC]
	void Player4Name (string name)
	{
		if (player.name == "player4") {
			myLabel.text = name;
		}
		Debug.Log("Player3Name");
	}
}
