// Stand-in for the Unity engine's services: Time, Input, Screen, PlayerPrefs (kept in memory),
// Random, Debug (the console), Application, Resources, LayerMask, GUI, and the enums and attributes
// that scripts use. Time follows the clock that Engine.Tick advances.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine {
	/// <summary>
	/// Replaces Unity's runtime services for the tests. Engine sets Time and Input, and EndFrame
	/// clears each frame's key and release input. PlayerPrefs lives in a dictionary, and levels
	/// load from Engine's list.
	/// </summary>
	public enum KeyCode { C, Escape, Home, Menu }
	public enum SystemLanguage { English, Japanese, Unknown }
	public enum QueueMode { CompleteOthers, PlayNow }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute {}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Returns the frame clock, unlike Unity, where this is real time since start and runs on
		/// when time is scaled or paused.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool held, released;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 can be held here, while Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			released = false;
		}
	}

	public static class Screen {
		/// <summary>
		/// These are writable fields here, where Unity has read-only properties.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return data.ContainsKey(key) ? (int)data[key] : defaultValue; }
		public static void SetInt(string key, int value) { data[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return data.ContainsKey(key) ? (string)data[key] : defaultValue; }
		public static void SetString(string key, string value) { data[key] = value; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The int form leaves out max; the float form may give max.
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context is ignored here, while Unity uses it to point at the object in the editor.
		/// </summary>
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message); }
	}

	public static class LayerMask {
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static string LayerToName(int layer) { return layer < builtIn.Length ? builtIn[layer] : ""; }
	}

	public static class Resources {
		public static Object Load(string path) {
			GameObject prefab;
			return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class GUI {
		// True in the frame that the host releases a click or a touch inside the rect.
		public static bool Button(Rect position, string text) {
			return Input.GetMouseButtonUp(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }

		// Comes from the process's UI culture, so ja gives Japanese.
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				string name = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
				return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string name) { LoadLevel(Engine.levels.FindIndex(l => l.Key == name)); }

		// Within a frame, the level loads at the end of it.
		public static void LoadLevel(int index) {
			if (index < 0 || index >= Engine.levels.Count) Debug.Log("Application.LoadLevel: no such level " + index);
			else if (Engine.ticking) Engine.levelToLoad = index;
			else Load(index);
		}

		// Destroys every object that DontDestroyOnLoad does not keep, then builds the level.
		internal static void Load(int index) {
			foreach (var g in Engine.objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep && !g.asset) g.Destroy();
			loadedLevel = index;
			Engine.levels[index].Value();
		}

		public static void Quit() { Debug.Log("Application.Quit"); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		// There is no renderer: the screenshot is a blank PNG of the screen's size times the factor.
		public static void CaptureScreenshot(string filename, int superSize) {
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true)) z.Write(new byte[(w + 1) * h]);
			using (var file = File.Create(filename)) {
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(file, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
				Chunk(file, "IDAT", pixels.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
			Debug.Log("Application.CaptureScreenshot " + filename);
		}

		static void Chunk(Stream file, string type, byte[] data) {
			var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (var b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			file.Write(BigEndian(data.Length));
			file.Write(body);
			file.Write(BigEndian((int)~crc));
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
	}
}
