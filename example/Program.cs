// The start: plays one match of the race scene on the stand-ins as a player would, and prints what
// the game shows. The host sends the contacts that Unity's physics would, and a second device
// joins through the Photon server stand-in. LANG=ja_JP.UTF-8 gives the Japanese path.
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		PlayerPrefs.SetString("playerName", "Mika");
		RaceScene.Setup();
		Application.LoadLevel(0);
		Engine.Run(0.5f);
		Console.WriteLine("waiting: " + Label("waitNum") + ", start button: " + (GameObject.Find("startButton") != null));
		PhotonServer.Join(PhotonNetwork.room);
		Engine.Run(0.5f);
		Console.WriteLine("another device joins, waiting: " + Label("waitNum"));

		Console.WriteLine("tap the start button, hold the right half of the screen");
		GameObject.Find("startButton").SendMessage("OnClick");
		Engine.Mouse(true, Screen.width * 0.75f, Screen.height / 2);
		Engine.Tick(1 / 30f);
		var player = GameObject.Find("player1");
		var collider = player.GetComponent<Collider>();
		for (float y = 0; GameObject.Find("rank") == null && Time.time < 120; y = player.transform.position.y) {
			Engine.Tick(1 / 30f);
			foreach (var c in UnityEngine.Object.FindObjectsOfType<Collider>()) {
				float at = c.transform.position.y;
				if (c == collider || at >= y || at < player.transform.position.y) continue;
				c.gameObject.SendMessage("OnTriggerEnter", collider);
				player.SendMessage("OnCollisionEnter", new Collision(c.gameObject));
				player.GetComponent<Rigidbody>().velocity = Vector3.zero;
				Console.WriteLine("lands on " + c.transform.root.gameObject.name + " at y " + at + ", x " + player.transform.position.x);
			}
		}

		Engine.Run(0.2f);
		for (int i = 1; i <= 4; i++) if (Label("rankName" + i) != "") Console.WriteLine("rank " + i + ": " + Label("rankName" + i) + " " + Label("rankTime" + i));
		Console.WriteLine(Label("coin") + ", totalCoin " + PlayerPrefs.GetInt("totalCoin"));
		Console.WriteLine("banner shown: " + GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().bannerShown[0]);

		Console.WriteLine("press retry");
		GameObject.Find("retry").SendMessage("OnClick");
		var admob = GameObject.Find("AdmobManager");
		if (admob != null && admob.GetComponent<AdmobManager>().showing) admob.GetComponent<AdmobManager>().CloseInterstitial();
		Engine.Run(0.5f);
		Console.WriteLine("new match, waiting: " + Label("waitNum"));
	}

	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
}
