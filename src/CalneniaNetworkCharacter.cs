/*
 * The owner streams its position on each serialization, and remote copies ease toward the last
 * received position at rate deltaTime×5 per frame. While moveOk is false, sending, receiving and
 * easing all stop.
 */
using UnityEngine;

public class CalneniaNetworkCharacter : Photon.MonoBehaviour {
	public bool moveOk = true;

	void Update () 
	{
		// オブジェクトが自分のものでなければ位置を同期する
		if(!photonView.isMine && moveOk)
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
	}

	private Vector3 correctPlayerPos = Vector3.zero;
	void OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info )
	{
		if (moveOk) {
			if (stream.isWriting) {
				//自分
				stream.SendNext (transform.position);
			} else {
				//他のplayer
				correctPlayerPos = (Vector3)stream.ReceiveNext ();
			}
		}
	}
}
