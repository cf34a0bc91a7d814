/*
 * Tests the scene helper components one at a time. Each test builds bare objects, adds one
 * component, and sets its public fields as a scene would. It then drives frames with Engine.Tick,
 * Engine.Run, Engine.Mouse and Engine.Key, and checks labels, PlayerPrefs, active flags or the
 * text Log returns. Time moves only through those Engine calls, so each delay is bracketed by one
 * run just short of it and one just past it. Tests that depend on language pass a culture to
 * Language before building anything, since Application.systemLanguage and the Android Locale
 * bridge both read the process's UI culture.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 11-27: each component on an object built as its scene would hold it.
public class HelperTests : SceneTest {
	/// <summary>
	/// Each call makes a new object holding just this one component; the name matters where
	/// GameObject.Find looks it up later.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// The tests pass false, so a later activeSelf of true can only come from the component under
	/// test.
	/// </summary>
	static GameObject Child(string name, bool active) {
		var go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	// Job 11: the name entry shows the saved name, or PLAYER, and saves the label's text.
	[Fact]
	public void NameEntryShowsAndSavesThePlayerName() {
		var label = Add<UILabel>("NameInput");
		var input = label.gameObject.AddComponent<UIInputLabelButton>();
		// Nothing is saved yet, so after the first tick the label falls back to PLAYER.
		Engine.Tick(0.1f);
		Assert.Equal("PLAYER", label.text);
		label.text = "Mika";
		input.InputName();
		Assert.Equal("Mika", PlayerPrefs.GetString("playerName"));

		// A second entry built after the save shows the saved name, so the key outlives the first
		// instance.
		label = Add<UILabel>("NameInput");
		label.gameObject.AddComponent<UIInputLabelButton>();
		Engine.Tick(0.1f);
		Assert.Equal("Mika", label.text);
	}

	[Fact]
	public void SavedNumberLabelShowsTheIntAndRefreshesOnReset() {
		// 5 is saved before the component exists and shows after the first tick; 7 is saved
		// afterwards and shows once Reset is called.
		PlayerPrefs.SetInt("totalCoin", 5);
		var label = Add<UILabel>("coins");
		var prefs = label.gameObject.AddComponent<UILabelPrefs>();
		prefs.saveData = "totalCoin";
		Engine.Tick(0.1f);
		Assert.Equal("5", label.text);
		PlayerPrefs.SetInt("totalCoin", 7);
		prefs.Reset();
		Assert.Equal("7", label.text);
	}

	[Theory]
	[InlineData("ja-JP", false, "jp")]
	[InlineData("ja-JP", true, "en")]
	[InlineData("fr-FR", false, "en")]
	public void LocalizedTextIsEnglishUnlessTheSystemIsJapanese(string culture, bool englishMode, string shown) {
		Language(culture);
		// The root stays inactive until isEnglishMode is set, so whatever it does on activation
		// sees the flag. Japanese shows jp unless English mode is on; any other language shows en.
		var root = Child("CalneniaLocalizeRoot", false);
		root.AddComponent<CalneniaLocalizeRoot>().isEnglishMode = englishMode;
		root.SetActive(true);
		var label = Add<UILabel>("text");
		var localize = label.gameObject.AddComponent<UILocalizeLabel>();
		localize.jpText = "jp";
		localize.enText = "en";
		Engine.Tick(0.1f);
		Assert.Equal(shown, label.text);
	}

	[Theory]
	[InlineData("ja-JP", true)]
	[InlineData("en-US", false)]
	public void VoicesFollowTheAndroidLocaleAndTheNewRecordCueComesLater(string culture, bool japanese) {
		Language(culture);
		var audio = Add<calneniaAudioLocalize>("audio");
		audio.audioJPN = Child("jp", false);
		audio.audioENG = Child("en", false);
		// The flag is set before the result voice exists, and it reads 0 after the first tick.
		PlayerPrefs.SetInt("calneniaNewRecord", 1);
		var result = Add<calneniaResultVoice>("result");
		result.kekkaVoice = Child("kekka", false);
		result.newRecordJp = Child("recordJp", false);
		result.newRecordEn = Child("recordEn", false);
		result.effect = Child("effect", false);
		Engine.Tick(0.1f);
		Assert.Equal(japanese, audio.audioJPN.activeSelf);
		Assert.Equal(!japanese, audio.audioENG.activeSelf);
		Assert.Equal(japanese, result.kekkaVoice.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("calneniaNewRecord"));
		// The tick's 0.1 s plus 1.1 s is 1.2 s with no effect yet. 0.2 s more reaches 1.4 s, when
		// the effect and the cue for the language are on.
		Engine.Run(1.1f);
		Assert.False(result.effect.activeSelf);
		Engine.Run(0.2f);
		Assert.True(result.effect.activeSelf);
		Assert.Equal(japanese, result.newRecordJp.activeSelf);
		Assert.Equal(!japanese, result.newRecordEn.activeSelf);
	}

	[Fact]
	public void SceneChangesLoadOnAClickATapReleaseAndABackKey() {
		Engine.AddLevel("title", () => {});
		Engine.AddLevel("next", () => {});
		var next = Add<UINextScene>("button");
		next.sceneName = "next";
		next.delayTime = 0.5f;
		// OnClick starts the 0.5 s delay. At 0.4 s level 0 is still loaded, and at 0.6 s next,
		// index 1, is loaded.
		next.gameObject.SendMessage("OnClick");
		Engine.Run(0.4f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);

		Add<CalneniaTapToSkip>("skip").nextScene = "title";
		// A press alone does not skip; the release in the following tick loads title, index 0.
		Engine.Mouse(true, 10, 10);
		Engine.Tick(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Mouse(false, 10, 10);
		Engine.Tick(0.1f);
		Assert.Equal(0, Application.loadedLevel);

		Add<CalneniaBackScene>("back").sceneName = "next";
		var anim = Add<Animation>("menu");
		var backAnim = Add<CalneniaBackAnim>("backAnim");
		backAnim.animObj = anim;
		backAnim.animName = "close";
		Engine.Tick(0.1f);
		// The one Menu key press both loads next, index 1, and plays close on the menu animation.
		Engine.Key(KeyCode.Menu, true);
		Engine.Tick(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("close", anim.playing);
	}

	[Fact]
	public void AnimationHelpersPlayDelayQueueAndSetSpeed() {
		var target = Add<Animation>("target");
		var play = Add<UIPlayAnim>("button");
		play.obj = target.gameObject;
		play.animationName = "open";
		// No tick runs between the message and the check, so the clip plays at once on OnClick.
		play.gameObject.SendMessage("OnClick");
		Assert.Equal("open", target.playing);

		var delayed = Add<Animation>("delayed");
		delayed.clip = "intro";
		delayed.gameObject.AddComponent<UIDelayAnim>().delayTime = 0.5f;
		// With a 0.5 s delay, the clip is not playing at 0.4 s and is playing at 0.6 s.
		Engine.Run(0.4f);
		Assert.Null(delayed.playing);
		Engine.Run(0.2f);
		Assert.Equal("intro", delayed.playing);

		var queued = Add<Animation>("queued");
		// Both components sit on one object. The names queue in the order given, and the speed of
		// state a is drawn from 2 to 3.
		queued.gameObject.AddComponent<NextAnimPlay>().nextAnim = new[] { "a", "b", "c" };
		var random = queued.gameObject.AddComponent<CalneniaRandomAnimSpeed>();
		random.animName = "a";
		random.minSpeed = 2;
		random.maxSpeed = 3;
		Engine.Tick(0.1f);
		Assert.Equal(new[] { "a", "b", "c" }, queued.queued);
		Assert.InRange(queued["a"].speed, 2, 3);
	}

	[Fact]
	public void TimedHelpersActivatePlayAndDestroyAfterTheirDelay() {
		var active = Add<calneniaDelayActive>("delayActive");
		active.delayTime = 0.5f;
		active.obj = Child("shown", false);
		var sound = Add<AudioSource>("sound");
		sound.gameObject.AddComponent<calneniaDelaySound>().delayTime = 0.5f;
		Add<calneniaAutoDestroy>("effect").destroyTime = 0.5f;
		// Three 0.5 s delays share one timeline. At 0.4 s none has acted and the effect still
		// exists; at 0.6 s the object is on, the sound plays and the effect is gone.
		Engine.Run(0.4f);
		Assert.False(active.obj.activeSelf || sound.isPlaying);
		Assert.NotNull(GameObject.Find("effect"));
		Engine.Run(0.2f);
		Assert.True(active.obj.activeSelf && sound.isPlaying);
		Assert.Null(GameObject.Find("effect"));
	}

	[Fact]
	public void TheBgmIsSpawnedOnceAcrossScenesAndItsPitchSet() {
		var bgm = Engine.Prefab("_BGM");
		bgm.AddComponent<AudioSource>();
		Engine.AddLevel("title", () => Add<calneniaBGMSpawn>("spawn").bgmObj = bgm);
		// Level 0 loads twice, and each load destroys every root object that is not kept. A single
		// AudioSource afterwards means the two loads leave one copy of _BGM, not two.
		Application.LoadLevel(0);
		Engine.Tick(0.1f);
		Application.LoadLevel(0);
		Engine.Tick(0.1f);
		Assert.Single(Object.FindObjectsOfType<AudioSource>());
		Add<calneniaBGMPitchSet>("pitch").newPitch = 1.5f;
		Engine.Tick(0.1f);
		Assert.Equal(1.5f, GameObject.Find("_BGM(Clone)").audio.pitch);
	}

	[Theory]
	[InlineData(true, 50, 1)]
	[InlineData(true, 150, 0)]
	[InlineData(false, 50, -1)]
	public void FlagDebugButtonsSetTheListedKeysOnlyInDebugMode(bool debugMode, float mouseY, int expected) {
		// Both keys start at -1, so a result of -1 means no button wrote them.
		PlayerPrefs.SetInt("stage1", -1);
		PlayerPrefs.SetInt("stage2", -1);
		var debug = Add<CalneniaFlagDebug>("debug");
		debug.debugMode = debugMode;
		debug.saveData = new[] { "stage1", "stage2" };
		// GUI.Button checks Screen.height minus the mouse y, so with a height of 800, y 50 and 150
		// land at GUI y 750 and 650. The press and release come in separate ticks, and the button
		// fires in the release frame.
		Engine.Mouse(true, 10, mouseY);
		Engine.Tick(0.1f);
		Engine.Mouse(false, 10, mouseY);
		Engine.Tick(0.1f);
		Assert.Equal(expected, PlayerPrefs.GetInt("stage1"));
		Assert.Equal(expected, PlayerPrefs.GetInt("stage2"));
	}

	[Fact]
	public void FlagOnAndResetSaveDataSetTheirKeyOnStart() {
		var on = Add<CalneniaFlagOn>("on");
		on.flagName = "tutorial";
		on.flagInput = 1;
		var reset = Add<ResetSaveData>("reset");
		reset.saveName = "totalCoin";
		reset.startNum = 3;
		// Both components write their keys within the first tick, with no other trigger.
		Engine.Tick(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Assert.Equal(3, PlayerPrefs.GetInt("totalCoin"));
	}

	[Fact]
	public void ScreenToolsSetAndShowTheFrameRateTheSizeAndCapture() {
		Add<SetFPS>("fps").fps = 30;
		var fps = Add<GUIText>("showFps");
		fps.gameObject.AddComponent<ShowFPS>();
		var size = Add<calneniaCheckScreenSize>("size");
		size.widthText = Add<GUIText>("width");
		size.heightText = Add<GUIText>("height");
		Add<calneniaScreenCapture>("capture").captureSize = 2;
		// At 0.4 s targetFrameRate is already 30 while the FPS text is still empty; by 0.6 s the
		// text shows a rate from 30 to 33.
		Engine.Run(0.4f);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal("", fps.text);
		Engine.Run(0.2f);
		Assert.InRange(float.Parse(fps.text), 30, 33);
		Assert.Equal("480", size.widthText.text);
		Assert.Equal("800", size.heightText.text);

		// Two shots at a steady frame rate are two files.
		var before = Directory.GetFiles(".", "*.png");
		for (int i = 0; i < 2; i++) {
			// Each round presses C and ticks 0.25 s; the PNG files that were not there before are
			// the shots.
			Engine.Key(KeyCode.C, false);
			Engine.Tick(0.25f);
		}
		var shots = Directory.GetFiles(".", "*.png").Except(before).ToArray();
		var png = File.ReadAllBytes(shots[0]);
		// The files are deleted before the asserts, so a failed assert leaves no shots in the
		// working folder.
		foreach (var shot in shots) File.Delete(shot);
		Assert.Equal(2, shots.Length);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		// CaptureScreenshot writes the width big-endian at bytes 16 to 19. Bytes 18 and 19
		// therefore hold 480 times the capture size of 2, which is 960.
		Assert.Equal(960, png[18] << 8 | png[19]);
	}

	[Theory]
	[InlineData(400, 2)]
	[InlineData(-400, -2)]
	public void CountRotationsCountsWholeTurnsAboutYWithTheirSign(float degreesPerSecond, int turns) {
		var spinner = Add<CalneniaAutoRot>("spinner");
		spinner.rot = new Vector3(0, degreesPerSecond, 0);
		var count = spinner.gameObject.AddComponent<CountRotations>();
		// In 2 s at 400 degrees a second the object turns 800 degrees, two whole turns and a part;
		// at -400 the count is -2.
		Engine.Run(2);
		Assert.Equal(turns, count.nrOfRotations);
	}

	[Theory]
	[InlineData(480)]
	[InlineData(240)]
	public void SliderCameraTurnsByTheDragOverTheScreenScale(int width) {
		Screen.width = width;
		var camera = new GameObject("camera");
		var slider = Add<CalneniaSliderCamera>("slider");
		slider.mainCamera = camera;
		Engine.Tick(0.1f);
		slider.gameObject.SendMessage("OnPress", true);
		// The two OnDrag messages come with the mouse at x 300 and then 200, a 100-pixel move to
		// the left. At either width the camera's yaw must end at 50.
		Engine.Mouse(true, 300, 10);
		slider.gameObject.SendMessage("OnDrag");
		Engine.Mouse(true, 200, 10);
		slider.gameObject.SendMessage("OnDrag");
		Assert.Equal(50, camera.transform.eulerAngles.y);
	}

	[Fact]
	public void ReviewOpensTheAndroidStoreAddress() {
		var review = Add<UIButtonReview>("review");
		review.urlAndroid = "market://details?id=game";
		// The address is looked for in the log because Application.OpenURL only writes it there.
		Assert.Contains("market://details?id=game", Log(() => review.gameObject.SendMessage("OnClick")));
	}

	[Fact]
	public void UnitHudGoesUnderTheUiCameraTargetsTheUnitAndRemovesItself() {
		var hud = Engine.Prefab("HUD");
		// No camera's mask includes layer 8 at the first tick, so the adder logs and removes
		// itself. The camera added next has mask 1 << 8, which is 256, bit 8 alone.
		hud.layer = 8;
		hud.AddComponent<UnitHUD>();
		var unit = Add<AddUnitHUD>("unit");
		unit.prefab = hud;
		Assert.Contains("No camera found for layer", Log(() => Engine.Tick(0.1f)));
		Assert.Null(unit.GetComponent<AddUnitHUD>());

		var camera = Add<Camera>("UICamera");
		camera.cullingMask = 1 << 8;
		camera.gameObject.AddComponent<UICamera>();
		camera.gameObject.AddComponent<UIAnchor>();
		unit = Add<AddUnitHUD>("unit");
		unit.prefab = hud;
		Engine.Tick(0.1f);
		var copy = GameObject.Find("HUD(Clone)");
		// The copy sits under the UI camera, targets the unit, and the adder is gone again
		// afterwards.
		Assert.Same(camera.transform, copy.transform.parent);
		Assert.Same(unit.transform, copy.GetComponent<UnitHUD>().target);
		Assert.Null(unit.GetComponent<AddUnitHUD>());
	}

	[Fact]
	public void TheBannerShowsAfterATenthOrHidesOnTheFlag() {
		var adfurikun = Add<AdfurikunUtility>("AdfurikunUtility");
		Add<CalneniaAdManager>("ads");
		// The banner is not shown at 0.05 s but is at 0.15 s, so its delay lies between the two.
		Engine.Tick(0.05f);
		Assert.False(adfurikun.bannerShown.ContainsKey(0));
		Engine.Tick(0.1f);
		Assert.True(adfurikun.bannerShown[0]);
		Add<CalneniaAdManager>("hidden").hideFlag = true;
		Engine.Tick(0.1f);
		Assert.False(adfurikun.bannerShown[0]);
	}

	[Fact]
	public void ChartboostStartsOnEnablePassesPausesAndStopsOnDisable() {
		var chartBoost = Add<CalneniaChartBoost>("ChartBoostManager");
		// The flags are set right after the add, with no tick.
		Assert.True(Chartboost.CBBinding.initialized && Chartboost.CBBinding.moreAppsCached);
		Engine.Pause(true);
		Assert.True(Chartboost.CBBinding.paused);
		chartBoost.ShowInterstitial();
		Assert.Equal("interstitial", Chartboost.CBBinding.shown);
		chartBoost.gameObject.SetActive(false);
		Assert.False(Chartboost.CBBinding.initialized);
	}

	[Theory]
	[InlineData("en-US", "more apps")]
	[InlineData("ja-JP", null)]
	public void MoreGamesShowChartboostOutsideJapaneseAndGameFeatInJapanese(string culture, string chartboost) {
		Language(culture);
		Add<CalneniaChartBoost>("ChartBoostManager");
		var button = Add<CalneniaMoreGamesAd>("moreGames");
		Engine.Tick(0.1f);
		var log = Log(() => button.gameObject.SendMessage("OnClick"));
		// Outside Japanese, Chartboost shows more apps and no GameFeat call is logged. In
		// Japanese, Chartboost shows nothing and the log has GameFeatAppController.show.
		Assert.Equal(chartboost, Chartboost.CBBinding.shown);
		Assert.Equal(chartboost == null, log.Contains("GameFeatAppController.show"));
	}

	[Fact]
	public void GameCenterLogsAFailedSignIn() {
		Add<GameCenterStart>("gameCenter");
		// The Social stub's Authenticate always reports false, so the first tick logs the failed
		// sign-in.
		Assert.Contains("Failed to authenticate", Log(() => Engine.Tick(0.1f)));
	}
}
