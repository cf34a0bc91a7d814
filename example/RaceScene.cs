// The host's part for the race scene: it builds in code what Unity's editor would hold in the
// scene and its prefabs, since engine scenes are not written. Art is a blank placeholder.
using UnityEngine;

/// <summary>
/// UI objects sit on this layer: 1 &lt;&lt; 8 is 256, so the UI camera's mask is 256 and the world
/// cameras' ~256, that is -257, which sees every other layer.
/// </summary>
public static class RaceScene {
	public const int uiLayer = 8;

	// Registers the prefabs that the scripts load, and the race as level 0.
	public static void Setup() {
		// Prefabs are registered before the level is added, so they exist by the time the scene's
		// scripts load them by name.
		RegisterPrefabs();
		Engine.AddLevel("race", Build);
	}

	public static void Build() {
		var scripts = Make("Scripts", null);
		// ownerId stays 0, so this view belongs to the room and isMine is true only on the master
		// client.
		scripts.AddComponent<PhotonView>();
		// AddComponent already sends Awake and OnEnable here, before the fields below are set; the
		// fields are in place by Start, which comes in the next Engine.Tick.
		var matchMaker = scripts.AddComponent<CalneniaRandomMatchmaker>();
		matchMaker.readyVoice = Make("readyVoice", scripts).AddComponent<AudioSource>();
		matchMaker.goVoice = Make("goVoice", scripts).AddComponent<AudioSource>();

		var mainCamera = Make("Main Camera", null);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().cullingMask = ~(1 << uiLayer);

		var ui = Make("UI Root", null);
		// The layer is set before any child is made, because Make copies the parent's layer only
		// when a child is created.
		ui.layer = uiLayer;
		ui.AddComponent<Camera>().cullingMask = 1 << uiLayer;
		ui.AddComponent<UICamera>();
		matchMaker.readyGoUi = Make("readyGo", ui, false);
		// Made inactive, so GameObject.Find cannot find its labels and retry button until the
		// script shows it; the host's loop waits on exactly that.
		matchMaker.rankUi = Make("rank", ui, false);
		matchMaker.rankName = new UILabel[4];
		matchMaker.rankTime = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			// Names count from 1 while the arrays count from 0: rankName[0] is the object
			// rankName1.
			matchMaker.rankName[i] = Make("rankName" + (i + 1), matchMaker.rankUi).AddComponent<UILabel>();
			matchMaker.rankTime[i] = Make("rankTime" + (i + 1), matchMaker.rankUi).AddComponent<UILabel>();
		}
		matchMaker.coinNumUi = Make("coin", matchMaker.rankUi).AddComponent<UILabel>();
		Make("retry", matchMaker.rankUi).AddComponent<UIRetry>().matchMaker = matchMaker;
		matchMaker.helpUi = Make("help", ui);
		matchMaker.waitNumUi = Make("waitNum", Make("wait", ui)).AddComponent<UILabel>();
		matchMaker.uiGameStartButton = Make("startButton", ui, false);
		matchMaker.uiGameStartButton.AddComponent<UIGameStart>().matchMaker = matchMaker;
		Make("UIPlRankRoot", ui);
		Make("GamePlayerLabelRoot", ui);

		Make("AdmobManager", null).AddComponent<AdmobManager>();
		Make("CalneniaAdManager", null).AddComponent<CalneniaAdManager>().hideFlag = true;
		Make("AdfurikunUtility", null).AddComponent<AdfurikunUtility>();

		// The goal lies below floor 39, which is at y = -390.
		var goal = Make("goal", null);
		goal.transform.position = new Vector3(0, -400, 0);
		goal.AddComponent<Collider>();
		goal.AddComponent<GoalObject>();
	}

	static void RegisterPrefabs() {
		// A prefab is an asset, so its scripts get no Awake or Start here; they wake in each copy
		// that Instantiate makes.
		var player = Engine.Prefab("calneniaPlayerPrefab");
		player.tag = "Player";
		player.AddComponent<PhotonView>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<CalneniaNetworkCharacter>();
		var control = player.AddComponent<CalneniaPlayerControl>();
		control.speed = 8;
		control.maxSpeed = 10;
		control.moveSpeed = 0.1f;
		// Children of the prefab are copied with it, and Clone points spriteObj and the other
		// child fields at the copy's own children; floorEffect, a prefab of its own, stays pointed
		// at the prefab.
		control.spriteObj = Make("sprite", player);
		control.spriteObj.AddComponent<SpriteRenderer>();
		control.playerSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		control.speedEffect = new[] { Make("speedEffect1", player, false), Make("speedEffect2", player, false), Make("speedEffect3", player, false) };
		control.jumpSe = Make("jumpSe", player).AddComponent<AudioSource>();
		control.goalSe = Make("goalSe", player).AddComponent<AudioSource>();
		control.youMark = Make("youMark", player);
		control.coinEff = Make("coinEffect", player, false);
		control.floorEffect = Engine.Prefab("floorEffect");
		control.floorEffect.AddComponent<calneniaAutoDestroy>().destroyTime = 1;

		var camera = Engine.Prefab("PlayerCamera");
		camera.AddComponent<Camera>().cullingMask = ~(1 << uiLayer);
		camera.AddComponent<CalneniaPlayerCamera>().offset = new Vector3(0, -3, -10);

		var nameLabel = Engine.Prefab("PlayerNameLabel");
		nameLabel.layer = uiLayer;
		nameLabel.AddComponent<PhotonView>();
		nameLabel.AddComponent<UILabel>();
		nameLabel.AddComponent<PlayerNameLabel>();

		var gameLabel = Engine.Prefab("GamePlayerLabel");
		gameLabel.layer = uiLayer;
		gameLabel.AddComponent<PhotonView>();
		gameLabel.AddComponent<UILabel>();
		gameLabel.AddComponent<GamePlayerLabel>();

		// Floors 01 to 06 hurt, and some of them slide; 07 to 10 only stop the fall.
		for (int i = 1; i <= 10; i++) {
			var floor = Engine.Prefab("floor" + i.ToString("00"));
			floor.AddComponent<PhotonView>();
			floor.AddComponent<Collider>();
			// moveSpeed is i % 3 times 0.05: floors 01 and 04 get 0.05, 02 and 05 get 0.1, and 03
			// and 06 get 0.
			if (i <= 6) floor.AddComponent<DamageObject>().moveSpeed = i % 3 * 0.05f;
		}
		for (int i = 1; i <= 3; i++) {
			var dummy = Engine.Prefab("dummyFloor0" + i);
			dummy.AddComponent<PhotonView>();
			var board = Make("board", dummy);
			board.AddComponent<Collider>();
			var breaks = board.AddComponent<DummyFloor>();
			breaks.effect = Make("breakEffect", dummy, false);
			breaks.se = dummy.AddComponent<AudioSource>();

			var moving = Engine.Prefab("moveFloor0" + i);
			moving.AddComponent<PhotonView>();
			var movingBoard = Make("board", moving);
			movingBoard.AddComponent<Collider>();
			// Each moving board runs between x -3 and 3, at speed 1, 2 or 3 for moveFloor01 to 03.
			var move = movingBoard.AddComponent<MoveFloor>();
			move.minX = -3;
			move.maxX = 3;
			move.speed = i;
		}
	}

	static GameObject Make(string name, GameObject parent, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		// An object made inactive wakes none of the scripts added to it later, until it or its
		// parent is set active.
		go.SetActive(active);
		return go;
	}
}
