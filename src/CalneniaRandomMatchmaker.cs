/*
 * Matches up to four players through Photon, runs a race down a randomly built stage, and records
 * each finish time and place. Start connects, Photon callbacks join or create a room, and Update
 * watches the player count until the master client broadcasts GameStart to everyone. GameStart
 * spawns each client's own player, camera and labels, and on the master also builds the stage and
 * closes the room. GoalCount fills the result rows in finish order, and the local player's own
 * goal awards coins and shows the results. GameReset then reloads the scene, either directly or
 * after an ad.
 */
using UnityEngine;
using System.Collections;

public class CalneniaRandomMatchmaker : Photon.MonoBehaviour {
	
	public int playerMax = 4;											//マッチング人数
	public GameObject readyGoUi;										//readyGoUI
	public GameObject rankUi;											//リザルトUI
	public GameObject helpUi;											//ヘルプUI
	public UILabel waitNumUi;											//待機人数UI
	public UILabel[] rankName;											//名前ラベル配列
	public UILabel[] rankTime;											//記録ラベル配列
	public UILabel coinNumUi;											//コイン枚数UI
	public GameObject uiGameStartButton;								//マスターのみゲーム開始ボタン
	private PhotonView myPhotonView;									//自身のフォトンview
	private bool inRoom;												//ルーム入室フラグ
	private bool inGame;												//試合開始フラグ
	private GameObject mainCamera;										//メインカメラ用

	/// <summary>
	/// One start x position per player, indexed by player ID minus one. A player who joins after
	/// another left gets ID 5 or higher, so the index wraps after four.
	/// </summary>
	private float[] startXpos = new float[]{-4.5f, -0.5f, 0.5f, 4.5f};	//４か所の位置テーブル

	private int goalPlayerCount;										//ゴールした順
	private int[] playerRankList = new int[4];							//ゴール時PlayerIDを入れる

	private bool timeCountOk;											//VOICEが終わったらタイムをカウントする
	private float timeCount;											//記録用

	private int playerNum;												//試合に参加した人数

	public AudioSource readyVoice;										//VOICEレディ
	public AudioSource goVoice;											//VOICEゴー

	private AdmobManager admob;											//アドモブ動画
	private CalneniaAdManager adManager;									//日本語環境用広告
	
	//フレーム止板配列作成用
	private string[] damageObjSetList = new string[]{"floor01", 		//全面停止板
		"floor02", "floor03", "floor04", "floor05", "floor06",			//回転停止板
		"floor07", "floor08", "floor09", "floor10"};					//停止板
	
	private string[] damageObjSet2List = new string[]{"floor01", 		//全面停止板
		"floor02", "floor03", "floor04", "floor05", "floor06",			//回転停止板
		"floor07", "floor08", "floor09", "floor10", 					//停止板
		"dummyFloor01", "dummyFloor02", "dummyFloor03"};				//ダミー板

	private string[] damageObjSet3List = new string[]{"floor01", 		//全面停止板
		"floor02", "floor03", "floor04", "floor05", "floor06",			//回転停止板
		"floor07", "floor08", "floor09", "floor10", 					//停止板
		"moveFloor01", "moveFloor02", "moveFloor03"};					//往復

	private string[] damageObjSet4List = new string[]{"floor01", 		//全面停止板
		"floor02", "floor03", "dummyFloor01", "dummyFloor02", 			//停止板・ダミー板
		"dummyFloor03", "moveFloor01", "moveFloor02", "moveFloor03"};	//往復
	
	private string[] stageSet = new string[40];							//40個に共通で作成設定

	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		PhotonNetwork.ConnectUsingSettings("0.3");

		// Non-Japanese systems pass this object and the name NextGame to the ad manager, which is
		// how GameReset's interstitial path reaches NextGame. Japanese systems only fetch the
		// other ad manager, which GameEnd uses.
		if("Japanese" != Application.systemLanguage.ToString()) {
			// admob 呼び出し
			admob = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
			// インスタンシャル 受け取り
			admob.SetInterstitialCallbackObj(gameObject, "NextGame");
			// VIDEO要請
			admob.RequestInterstitial();
		} else {
			adManager = GameObject.Find("CalneniaAdManager").GetComponent<CalneniaAdManager>();
		}
	}
	
	void Update () {
		if(inRoom) {
			//ゲームが始まったら
			if(inGame) {
				//VOICEが終わったらタイムをカウントする
				if(timeCountOk) {
					// The race time only grows after MoveTrue sets timeCountOk, about three
					// seconds after GameStart.
					timeCount += Time.deltaTime;
				}
			} else {
				//待機人数 "現在 / 最大"
				waitNumUi.text = PhotonNetwork.playerList.Length + "/4";

				//入室時に最大数になったらマスターがゲーム開始
				if(PhotonNetwork.playerList.Length > playerMax-1) {
					Debug.Log("CalneniaRandomMatchmaker:Update()");
					//ゲームを開始する
					if(PhotonNetwork.isMasterClient) {
						photonView.RPC("GameStart", PhotonTargets.All);
					}
				}
			}
		}

		// キーコンフィグ //
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			
			// Home, Escape and Menu all disconnect before quitting, so the room sees this player
			// leave.
			PhotonNetwork.Disconnect();
			Application.Quit();
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			//OnResignActive
			Debug.Log("applicationWillResignActive or onPause");
			PhotonNetwork.Disconnect();
			
			Application.Quit();
		} else {
			//onBecomeActive
			Debug.Log("applicationDidBecomeActive or onResume");
		}
	}

	//---ここからフォトン関数

	//ロビーに入ったらランダム
	private void OnJoinedLobby() {
		Debug.Log("JoinRandom");
		PhotonNetwork.JoinRandomRoom();        
	}
	
	//入室できなければ新しく作成
	private void OnPhotonRandomJoinFailed() {
		// A null name lets the server pick one. The room is visible and open and takes at most
		// four players.
		PhotonNetwork.CreateRoom(null, true, true, 4);
	}

	//入室成功
	//UIGAMESTART_NGUIを表示させる
	private void OnJoinedRoom() {
		Debug.Log("CalneniaRandomMatchmaker:OnJoinedRoom");
		//自分が追加できたのでオンにする
		inRoom = true;

		//はじめに入ったマスターだけ
		if(PhotonNetwork.isMasterClient) {
			// Only the master gets the manual start button, so a game can begin with fewer than
			// four players.
			uiGameStartButton.SetActive(true);
			helpUi.SetActive(false);
		}
	}
	
	//Readyレディ
	private IEnumerator MoveTrue() {
		yield return new WaitForSeconds(3f);
		//Voiceでタイムをカウントする
		goVoice.Play();
		timeCountOk = true;
	}




	//RPC同期処理すべてここから / RPC on Memo.
	//マスタークライアントが抜けた場合、リレイ経由でクライアント間で自動的にマスター権限が付与されます。
	//これにより、PhotonNetwork.MasterClientは常に有効なオブジェクトを指しています。
	//PhotonNetwork.playerList中のPhotonPlayerにisMasterClientプロパティがあるので、それを参照しても誰がマスターか判別することができます。
	//また、PhotonNetwork.isMasterClientプロパティにより、自分がマスタークライアントであるかどうかを確認することもできます。
	private void OnMasterClientSwitched() {
		//切り替えられたときにスタートボタンを出す
		if(PhotonNetwork.isMasterClient) {
			uiGameStartButton.SetActive(true);
			helpUi.SetActive(false);
		}
	}

	//ゴールしたら呼ばれる
	public void GoalCount(int playerID, bool isMyPlayer, string name) {
		Debug.Log("GoalCount"+playerID+" "+isMyPlayer+" "+name+" "+timeCount.ToString("0.000"));
		// goalPlayerCount is the zero-based place shared by every call, so each goal, local or
		// remote, fills the next result row.
		playerRankList[goalPlayerCount] = playerID;
		//名前
		rankName[goalPlayerCount].text = name;
		//記録
		rankTime[goalPlayerCount].text = timeCount.ToString("0.000");

		//幾つ目であなたに色を付けて表示
		if(isMyPlayer) {
			// Only the local player's own goal highlights its row, pays coins and opens the
			// results. Other players' goals only fill in rows. For example, if two others finish
			// first, this player lands in row 2.
			rankName[goalPlayerCount].color = new Color(1f, 1f, 0.75f);
			//コインを付与する
			PlusCoin(goalPlayerCount);
			//達したら止める
			GameEnd();
		}
		goalPlayerCount++;
	}

	//順位によってコインを付与
	private void PlusCoin(int rank) {
		// Coins scale with the number of players counted at GameStart: first place gets playerNum
		// coins, down to 1 for last. For example, in a 3-player game, rank 1 gets 2 coins. A game
		// with any other player count pays 0.
		int plusCoin = 0;
		switch(playerNum) {
		case 2:
			if(rank == 0) {
				plusCoin = 2;
			} else if(rank == 1) {
				plusCoin = 1;
			}
			break;
		case 3:
			if(rank == 0) {
				plusCoin = 3;
			} else if(rank == 1) {
				plusCoin = 2;
			} else if(rank == 2) {
				plusCoin = 1;
			}
			break;
		case 4:
			if(rank == 0) {
				plusCoin = 4;
			} else if(rank == 1) {
				plusCoin = 3;
			} else if(rank == 2) {
				plusCoin = 2;
			} else if(rank == 3) {
				plusCoin = 1;
			}
			break;
		default:
			break;
		}

		//獲得したコインを表示
		coinNumUi.text = "GOLD " + PlayerPrefs.GetInt("totalCoin", 0) + " +" + plusCoin;

		PlayerPrefs.SetInt("totalCoin", PlayerPrefs.GetInt("totalCoin", 0)+plusCoin);
	}

	//UIのボタンから呼ばれる
	public void UIGameStart() {
		if(!inGame) {
			photonView.RPC("GameStart", PhotonTargets.All);
		}
	}


	//ゲームスタート
	[RPC]
	private void GameStart() {
		//ゲーム開始を送る
		Debug.Log("CalneniaRandomMatchmaker:inGame > true");
		inGame = true;
		
		//参加人数
		playerNum = PhotonNetwork.playerList.Length;

		//マッチングモード削除
		mainCamera.SetActive(false);

		//Playerプレハブ指定して生成
		Vector3 myPos = new Vector3(startXpos[(PhotonNetwork.player.ID-1) % startXpos.Length], 0, 0);
		// Each client runs this RPC, so each one spawns only its own networked player, name label
		// and play label.
		GameObject myPlayer = PhotonNetwork.Instantiate("calneniaPlayerPrefab", myPos, Quaternion.identity, 0);
		
		//PlayerフォトンViewをここで決めとく
		myPhotonView = myPlayer.GetComponent<PhotonView>();

		//プレイヤーを移動状態にする
		myPlayer.SendMessage("SetMoveTrue");
		
		//カメラ生成	
		GameObject playerCamera = (GameObject)Instantiate(Resources.Load("PlayerCamera"));
		playerCamera.SendMessage ("SetPlayer", myPlayer);
			
		//名前生成
		PhotonNetwork.Instantiate("PlayerNameLabel", myPos, Quaternion.identity, 0);

		//ゲーム用プレイラベル(細い線。色付き)
		PhotonNetwork.Instantiate("GamePlayerLabel", myPos, Quaternion.identity, 0);
		
		//3秒後にタイムのカウントを開始する
		StartCoroutine(MoveTrue());

		//マスターの場合はステージ配置を決める
		if(PhotonNetwork.isMasterClient) {
			// Only the master picks floors, and each pick is created as a networked scene object,
			// so every client sees the same stage. Index 0 is left unused.
			Debug.Log("PhotonNetwork.isMasterClient : Create Stage");

			//ステージ構造をきめる
			for(int i=1; i < 40; i++) {
				//ステージ難易度
				if(i < 10) {
					//基本踏破難易度
					stageSet[i] = damageObjSetList[Random.Range(0, damageObjSetList.Length)];
				} else if(i < 20) {
					//ダミーステージあり配置
					stageSet[i] = damageObjSet2List[Random.Range(0, damageObjSet2List.Length)];
				} else if(i < 30) {
					//移動ステージあり配置
					stageSet[i] = damageObjSet3List[Random.Range(0, damageObjSet3List.Length)];
				} else if(i < 40) {
					//通常ステージ排除
					stageSet[i] = damageObjSet4List[Random.Range(0, damageObjSet4List.Length)];
				}
			}

			//ゲームステージ作成
			CreateStage(stageSet);

			//部屋は一人目でに閉めて充足完了
			PhotonNetwork.room.visible = false;
			// Closing and hiding the room once play begins keeps later players from joining
			// mid-race.
			PhotonNetwork.room.open    = false;
		}

		//ReadyGoを表示させる
		readyGoUi.SetActive(true);

		//レディ音を鳴らす
		readyVoice.Play();

		//ゲーム開始で待機人数を隠す
		waitNumUi.transform.parent.gameObject.SetActive(false);
	}

	// ゲーム終了
	private void GameEnd() {
		
		Debug.Log("CalneniaRandomMatchmaker:GameEnd");

		if("Japanese" == Application.systemLanguage.ToString()) {
			adManager.Show();
		}

		//時間を記録したのでリザルト表示させる
		rankUi.gameObject.SetActive(true);
	}

	private void CreateStage(string[] stageSet) {
		// ステージを生成
		for(int i=1; i < 40; i++) {
			// Floors are stacked 10 units apart going down: i = 1 sits at y = -10, and i = 39 at y
			// = -390.
			PhotonNetwork.InstantiateSceneObject(stageSet[i], new Vector3(0, i*-10, 0), Quaternion.identity, 0, null);
		}		
	}


	public void GameReset()
	{
		if("Japanese" == Application.systemLanguage.ToString()) {
			NextGame();
		} else {
			// On the non-Japanese path, NextGame is reached through the interstitial callback set
			// up in Start.
			admob.ShowInterstitial();
		}
	}

	public void NextGame()
	{

		PhotonNetwork.Disconnect();
		// Reloading the current scene runs Start again, which reconnects and starts a new search.
		PhotonNetwork.LoadLevel(Application.loadedLevel);
	}
}
