using UnityEngine;

public class AddPlayerNameLabel : Photon.MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddLabel(GameObject playerObj,string name){
		// Spawned through Photon so every client gets the label.
		GameObject g = PhotonNetwork.Instantiate("PlayerNameLabel",Vector3.zero,Quaternion.identity,0);
		g.transform.parent = GameObject.Find("UIPlRankRoot").transform;
		// Parenting keeps world scale, so local scale is reset to one afterwards.
		g.transform.localScale = Vector3.one;
		g.GetComponent<PlayerNameLabel>().SetPlayer(playerObj,name);
	}
}
