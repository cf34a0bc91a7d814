using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs, on an English system.
public abstract class SceneTest {
	protected SceneTest() {
		Engine.Reset();
		Language("en-US");
	}

	// What the scripts and the stand-ins log while the action runs.
	protected static string Log(Action action) {
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static void Language(string culture) {
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
	}
}
