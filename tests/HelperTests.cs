using UnityEngine;
using Xunit;

public class HelperTests : SceneTest {
	// Job 11: the name entry shows the saved name, or PLAYER, and saves the label's text.
	[Fact]
	public void NameEntryShowsAndSavesThePlayerName() {
		var entry = new GameObject("NameInput");
		var label = entry.AddComponent<UILabel>();
		var input = entry.AddComponent<UIInputLabelButton>();
		Engine.Tick(0.1f);
		Assert.Equal("PLAYER", label.text);

		label.text = "Mika";
		input.InputName();
		Assert.Equal("Mika", PlayerPrefs.GetString("playerName"));

		Engine.Reset();
		PlayerPrefs.SetString("playerName", "Rin");
		label = new GameObject("NameInput").AddComponent<UILabel>();
		label.gameObject.AddComponent<UIInputLabelButton>();
		Engine.Tick(0.1f);
		Assert.Equal("Rin", label.text);
	}
}
