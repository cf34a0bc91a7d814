/*
 * Tests the online race end to end. Each test starts from the race scene; loading level 0 joins a
 * room, and PhotonServer plays the room and the other devices. Helpers add devices, press start,
 * spawn players owned by other devices and fire the goal trigger. Frames are mostly 1/30 s.
 * StartMatch returns one frame after the start click, before the ready-go ends, so movement checks
 * first run about 3.1 s more.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-10, through the race scene as the host builds it.
public class RaceTests : SceneTest {
	/// <summary>
	/// xUnit makes a new instance for every test, so the scene is set up again before each one.
	/// </summary>
	public RaceTests() {
		RaceScene.Setup();
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// 0.2 s after loading level 0 is enough, in these tests, for the player to be in a room and
	/// the wait count to show.
	/// </summary>
	static void Join() {
		Application.LoadLevel(0);
		Engine.Run(0.2f);
	}

	/// <summary>
	/// The extra devices join the room before the click. The local player is player1 because it is
	/// first into a fresh room.
	/// </summary>
	static GameObject StartMatch(int devices = 0) {
		Join();
		for (int i = 0; i < devices; i++) PhotonServer.Join(PhotonNetwork.room);
		Find("startButton").SendMessage("OnClick");
		Engine.Tick(1 / 30f);
		return Find("player1");
	}

	// The stage's floors: the views that the room owns, spawned from prefabs.
	static PhotonView[] Floors() { return Object.FindObjectsOfType<PhotonView>().Where(v => v.ownerId == 0 && v.gameObject.name.EndsWith("(Clone)")).ToArray(); }

	/// <summary>
	/// Sends the goal the trigger message with the player's collider, as if the player had crossed
	/// it.
	/// </summary>
	static void Goal(GameObject player) { Find("goal").SendMessage("OnTriggerEnter", player.GetComponent<Collider>()); }

	/// <summary>
	/// The copy belongs to the given device, and the tick lets it start before the test uses it.
	/// </summary>
	static GameObject RemotePlayer(PhotonPlayer device) {
		var remote = PhotonServer.Instantiate(device, "calneniaPlayerPrefab", Vector3.zero);
		Engine.Tick(1 / 30f);
		return remote;
	}

	[Fact]
	public void MatchmakingJoinsAnOpenRoomAndGivesTheButtonToTheMaster() {
		var room = PhotonServer.CreateRoom("other", true, true, 4);
		// first is the room's first device and so its master. The local player then joins as the
		// second of four.
		var first = PhotonServer.Join(room);
		// Three devices come and go first, so this player gets ID 5.
		for (int i = 0; i < 3; i++) PhotonServer.Leave(room, PhotonServer.Join(room));
		Join();
		Assert.Same(room, PhotonNetwork.room);
		Assert.Equal("2/4", Text("waitNum"));
		Assert.Null(Find("startButton"));
		Assert.NotNull(Find("help"));

		// Once first leaves, the local player is master: the count drops to 1/4, the start button
		// appears and the help goes.
		PhotonServer.Leave(room, first);
		Engine.Run(0.1f);
		Assert.Equal("1/4", Text("waitNum"));
		Assert.NotNull(Find("startButton"));
		Assert.Null(Find("help"));

		Find("startButton").SendMessage("OnClick");
		Engine.Tick(1 / 30f);
		// The started player stands at x -4.5 and is named by its ID, player5 and 5P.
		Assert.Equal(-4.5f, Find("player5").transform.position.x);
		Assert.NotNull(Find("PlayerCamera(Clone)"));
		Assert.Equal("5P", Text("GamePlayerLabel(Clone)"));
	}

	[Fact]
	public void TheStartButtonStartsTheMatch() {
		var player = StartMatch();
		Assert.Equal(-4.5f, player.transform.position.x);
		Assert.Equal("1P", Text("PlayerNameLabel(Clone)"));
		Assert.Equal("1P", Text("GamePlayerLabel(Clone)"));
		Assert.Null(Find("Main Camera"));
		Assert.Null(Find("wait"));
		Assert.NotNull(Find("readyGo"));
		Assert.True(Find("readyVoice").audio.isPlaying);
		// One frame after the click, the room is hidden and closed to new players, and the wait
		// screen gives way to ready-go.
		Assert.False(PhotonNetwork.room.visible || PhotonNetwork.room.open);
		// There are 39 floors, one for each height from -10 to -390.
		Assert.Equal(39, Floors().Length);

		// At the frame plus 2.8 s the go voice has not played; 0.3 s later it has, and the player
		// may move.
		Engine.Run(2.8f);
		Assert.False(Find("goVoice").audio.isPlaying);
		Engine.Run(0.3f);
		Assert.True(Find("goVoice").audio.isPlaying);
		Assert.True(player.GetComponent<CalneniaPlayerControl>().moveOK);
		Assert.Equal("Player", player.tag);
	}

	[Fact]
	public void ARoomThatFillsToFourStartsOnTheMastersUpdate() {
		Join();
		// Three more devices fill the room to four, and the master's update starts the match with
		// no click.
		for (int i = 0; i < 3; i++) PhotonServer.Join(PhotonNetwork.room);
		Engine.Run(0.1f);
		Assert.NotNull(Find("player1"));
		Assert.False(PhotonNetwork.room.open);
	}

	[Fact]
	public void EachFloorComesFromItsBand() {
		StartMatch();
		var floors = Floors();
		string[] plain = { "floor01", "floor02", "floor03", "floor04", "floor05", "floor06", "floor07", "floor08", "floor09", "floor10" };
		string[] dummy = { "dummyFloor01", "dummyFloor02", "dummyFloor03" }, moving = { "moveFloor01", "moveFloor02", "moveFloor03" };
		string[][] bands = { plain, plain.Concat(dummy).ToArray(), plain.Concat(moving).ToArray(), plain.Take(3).Concat(dummy).Concat(moving).ToArray() };
		// Floor i sits at y -10 × i, and i / 10 picks its band. For example, floor 25 at y -250
		// takes band 2, plain or moving floors.
		for (int i = 1; i < 40; i++) {
			var floor = floors.Single(f => f.transform.position.y == -10 * i);
			Assert.Contains(floor.gameObject.name.Replace("(Clone)", ""), bands[i / 10]);
		}
	}

	[Fact]
	public void ThePlayerMovesByTouchWithinTheClampAndShowsSpeedEffects() {
		var player = StartMatch();
		var control = player.GetComponent<CalneniaPlayerControl>();
		// A touch at three quarters of the width holds the player at -4.5 until the go. It then
		// moves right to the clamp at 4.5 with the sprite turned to yaw 180.
		Engine.Mouse(true, Screen.width * 0.75f, 400);
		Engine.Run(2.8f);
		Assert.Equal(-4.5f, player.transform.position.x);
		Engine.Run(3.5f);
		Assert.Equal(4.5f, player.transform.position.x);
		Assert.Equal(180, control.spriteObj.transform.eulerAngles.y);
		// Two frames of touch on the left move it back 0.1 to 4.4 and turn the sprite to yaw 0.
		Engine.Mouse(true, 10, 400);
		Engine.Tick(1 / 30f);
		Engine.Tick(1 / 30f);
		Assert.Equal(4.4f, player.transform.position.x, 3);
		Assert.Equal(0, control.spriteObj.transform.eulerAngles.y);

		control.speed = 20;
		Engine.Tick(1 / 30f);
		// A speed of 20 is cut back to 10 within one frame.
		Assert.Equal(10, control.speed);
		// Fall speed picks the effect: -1 shows none, -10 the first, -20 the second and -40 the
		// third, one at a time.
		float[] fall = { -1, -10, -20, -40 };
		for (int i = 0; i < 4; i++) {
			player.GetComponent<Rigidbody>().velocity = new Vector3(0, fall[i], 0);
			Engine.Tick(1 / 30f);
			for (int e = 0; e < 3; e++) Assert.Equal(e == i - 1, control.speedEffect[e].activeSelf);
		}
	}

	[Fact]
	public void DamageKeepsThreeQuartersAndPowerUpSwapsTheTag() {
		var player = StartMatch();
		var control = player.GetComponent<CalneniaPlayerControl>();
		Engine.Run(3.1f);
		// After 3.1 s the match is past the go, and one hit leaves a speed of 6.
		player.SendMessage("PlayerDamage");
		Assert.Equal(6, control.speed);

		// While the tag is Power, a speed of 20 stands. The tag is still Power at 5.5 s and back
		// to Player by 6.5 s.
		player.SendMessage("PowerUp");
		control.speed = 20;
		Engine.Run(4.9f);
		Assert.Equal("Power", player.tag);
		Assert.Equal(20, control.speed);
		Engine.Run(0.6f);
		Assert.Equal("Power", player.tag);
		Engine.Run(1);
		Assert.Equal("Player", player.tag);
	}

	[Fact]
	public void TheGoalRanksThePlayerAndPaysPlayersMinusRank() {
		// The 10 saved coins plus the +2 paid in this three-player race make 12.
		PlayerPrefs.SetInt("totalCoin", 10);
		var player = StartMatch(2);
		var remote = RemotePlayer(PhotonNetwork.playerList[1]);
		Goal(remote);
		Goal(player);
		Assert.NotNull(Find("rank"));
		Assert.Equal("PLAYER", Text("rankName1"));
		Assert.Matches(@"^\d+\.\d{3}$", Text("rankTime2"));
		Assert.Equal(new Color(1f, 1f, 0.75f), Find("rankName2").GetComponent<UILabel>().color);
		Assert.Equal(Color.white, Find("rankName1").GetComponent<UILabel>().color);
		Assert.Equal("GOLD 10 +2", Text("coin"));
		Assert.Equal(12, PlayerPrefs.GetInt("totalCoin"));

		// A collision with the goal plays the jump sound and brings up the floor and coin effects.
		player.SendMessage("OnCollisionEnter", new Collision(Find("goal")));
		Assert.True(Find("jumpSe").audio.isPlaying);
		Assert.NotNull(Find("floorEffect(Clone)"));
		Assert.NotNull(Find("coinEffect"));
	}

	[Fact]
	public void RetryShowsTheInterstitialFirstOutsideJapanese() {
		Goal(StartMatch());
		Assert.False(Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().bannerShown[0]);
		// Outside Japanese, retry keeps the room until the interstitial closes. After that, 0.2 s
		// brings back the wait screen at 1/4 with no ranking.
		Find("retry").SendMessage("OnClick");
		Assert.NotNull(PhotonNetwork.room);
		Find("AdmobManager").GetComponent<AdmobManager>().CloseInterstitial();
		Engine.Run(0.2f);
		Assert.Equal("1/4", Text("waitNum"));
		Assert.Null(Find("rank"));
	}

	[Fact]
	public void RetryInJapaneseShowsTheBannerAndStartsANewMatchAtOnce() {
		Language("ja-JP");
		Goal(StartMatch());
		Engine.Run(0.2f);
		Assert.True(Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().bannerShown[0]);
		// In Japanese, retry leaves the room at once, and 0.2 s later the player waits in a new
		// one.
		Find("retry").SendMessage("OnClick");
		Assert.Null(PhotonNetwork.room);
		Engine.Run(0.2f);
		Assert.Equal("1/4", Text("waitNum"));
	}

	[Fact]
	public void ABackKeyOrAPauseLeavesAndQuits() {
		Join();
		// Pause(false) keeps the room, while Pause(true) leaves it and calls Application.Quit,
		// which here only logs.
		Engine.Pause(false);
		Assert.NotNull(PhotonNetwork.room);
		Assert.Contains("Application.Quit", Log(() => Engine.Pause(true)));
		Assert.Null(PhotonNetwork.room);

		Join();
		// Escape, seen in the next frame, leaves and quits the same way.
		Engine.Key(KeyCode.Escape, true);
		Assert.Contains("Application.Quit", Log(() => Engine.Tick(1 / 30f)));
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void TheOwnerWritesItsPositionAndRemoteCopiesLerpToWhatTheyRead() {
		var player = StartMatch();
		Engine.Tick(1 / 30f);
		// After a frame, the owner's view has sent its current position as the first value.
		Assert.Equal(player.transform.position, (Vector3)player.GetComponent<PhotonView>().lastSent[0]);

		var remote = RemotePlayer(PhotonServer.Join(PhotonNetwork.room));
		Assert.Equal("player2", remote.name);
		// A device's copy is kinematic and has no gravity, so only received positions move it.
		Assert.True(remote.GetComponent<Rigidbody>().isKinematic);
		Assert.False(remote.GetComponent<Rigidbody>().useGravity);
		PhotonServer.Send(remote.GetComponent<PhotonView>(), new Vector3(2, -50, 0));
		Engine.Tick(0.1f);
		// Starting at the origin, one 0.1 s frame toward y -50 brings it halfway, to -25. With
		// moveOk false, a new position of 0 leaves it there.
		Assert.Equal(-25, remote.transform.position.y, 3);

		remote.GetComponent<CalneniaNetworkCharacter>().moveOk = false;
		PhotonServer.Send(remote.GetComponent<PhotonView>(), new Vector3(0, 0, 0));
		Engine.Tick(0.1f);
		Assert.Equal(-25, remote.transform.position.y, 3);
	}

	[Fact]
	public void TheCameraFollowsTheHeightAndStopsBelowMinus390() {
		var player = StartMatch();
		var camera = Find("PlayerCamera(Clone)");
		Engine.Tick(1 / 30f);
		// The camera holds 3 below the player at z -10. Once the player is at -395, below -390,
		// the camera keeps its last height.
		Assert.Equal(player.transform.position.y - 3, camera.transform.position.y, 3);
		Assert.Equal(-10, camera.transform.position.z);
		float last = camera.transform.position.y;
		player.transform.position = new Vector3(0, -395, 0);
		Engine.Tick(1 / 30f);
		Assert.Equal(last, camera.transform.position.y);
	}

	[Fact]
	public void NameLabelsTurnGreenAndGetTheSavedNameByRpc() {
		PlayerPrefs.SetString("playerName", "Mika");
		var player = StartMatch();
		var label = Find("PlayerNameLabel(Clone)");
		Assert.Equal(new Color(0, 1, 0), label.GetComponent<UILabel>().color);
		Assert.Same(Find("UIPlRankRoot").transform, label.transform.parent);
		// By 1.1 s the name saved for this device is on both labels, and at the goal it is on rank
		// 1.
		Engine.Run(1.1f);
		Assert.Equal("Mika", Text("PlayerNameLabel(Clone)"));
		Assert.Equal("Mika", Text("GamePlayerLabel(Clone)"));
		Goal(player);
		Assert.Equal("Mika", Text("rankName1"));

		// Below -390 the camera stays, and the label keeps to the bottom of the screen.
		player.transform.position = new Vector3(0, -500, 0);
		Engine.Tick(1 / 30f);
		Assert.Equal(-4.8f, Find("GamePlayerLabel(Clone)").transform.position.y, 3);

		var remote = RemotePlayer(PhotonServer.Join(PhotonNetwork.room));
		// AddLabel gives any player object a label with the text passed, under the same root.
		player.AddComponent<AddPlayerNameLabel>().AddLabel(remote, "2P");
		var added = Object.FindObjectsOfType<PlayerNameLabel>().Last();
		Assert.Equal("2P", added.GetComponent<UILabel>().text);
		Assert.Same(Find("UIPlRankRoot").transform, added.transform.parent);
	}

	[Fact]
	public void StagePiecesSlideBreakAndMove() {
		var player = StartMatch();
		// A floor01 copy holds a DamageObject. Placed at x 9.9 with the manager's speed at 0.2,
		// one frame puts it at x -10.
		var hazard = ((GameObject)Object.Instantiate(Resources.Load("floor01"), new Vector3(9.9f, -10, 0), Quaternion.identity)).GetComponent<DamageObject>();
		var manager = new GameObject("manager").AddComponent<CalneniaDamageObjManager>();
		manager.damageObjects = new[] { hazard };
		manager.SetSpeed(0.2f);
		Engine.Tick(1 / 30f);
		Assert.Equal(-10, hazard.transform.position.x);
		hazard.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		// One hit drops the speed to 6. With the tag set to Power, a second hit leaves it at 6.
		Assert.Equal(6, player.GetComponent<CalneniaPlayerControl>().speed);
		player.tag = "Power";
		hazard.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.Equal(6, player.GetComponent<CalneniaPlayerControl>().speed);

		var dummy = (GameObject)Object.Instantiate(Resources.Load("dummyFloor01"));
		var board = Object.FindObjectsOfType<DummyFloor>().Last().gameObject;
		player.tag = "Player";
		// Touching the dummy floor hides the board, brings up a break effect and plays the copy's
		// sound.
		board.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.False(board.activeSelf);
		Assert.NotNull(Find("breakEffect"));
		Assert.True(dummy.audio.isPlaying);

		Object.Instantiate(Resources.Load("moveFloor01"));
		var moving = Object.FindObjectsOfType<MoveFloor>().Last();
		// At 4 s the moving floor runs at -1 with x from 1.5 to 3. By 9.2 s it has turned to +1
		// with x from -3.1 to -2.5.
		Engine.Run(4);
		Assert.Equal(-1, moving.speed);
		Assert.InRange(moving.transform.localPosition.x, 1.5f, 3);
		Engine.Run(5.2f);
		Assert.Equal(1, moving.speed);
		Assert.InRange(moving.transform.localPosition.x, -3.1f, -2.5f);
	}
}
