using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs, on an English system.
public abstract class SceneTest {
	protected SceneTest() {
		Engine.Reset();
		Language("en-US");
	}

	protected static void Language(string culture) {
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
	}
}
