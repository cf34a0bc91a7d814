// Stand-in for the Unity engine's player loop, scenes and prefabs. It is not Unity's API: it is the
// host's side. The host builds scenes in code, registers prefabs, and drives the frames, the input
// and the app's pause; it sends physics contacts itself with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public System.Collections.IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;
		internal static bool ticking;
		internal static int levelToLoad = -1;

		// Empties the scene, the prefabs, the levels, PlayerPrefs, the clock, the input and the
		// services' state.
		public static void Reset() {
			objects.Clear();
			prefabs.Clear();
			levels.Clear();
			ticking = false;
			levelToLoad = -1;
			PlayerPrefs.data.Clear();
			Time.time = Time.deltaTime = 0;
			Input.EndFrame();
			Input.held = false;
			Screen.width = 480;
			Screen.height = 800;
			Application.loadedLevel = 0;
			PhotonNetwork.Reset();
			Chartboost.CBBinding.initialized = Chartboost.CBBinding.moreAppsCached = Chartboost.CBBinding.paused = false;
			Chartboost.CBBinding.shown = null;
		}

		// A level is a builder that makes the scene's objects. Its index is the order of adding.
		public static int AddLevel(string name, Action build) {
			levels.Add(new KeyValuePair<string, Action>(name, build));
			return levels.Count - 1;
		}

		// A prefab for Resources.Load and Photon: an asset, outside the scene.
		public static GameObject Prefab(string name) {
			var go = new GameObject(name) { asset = true };
			prefabs[name] = go;
			return go;
		}

		// Input for the next frame: a key pressed or released, and the mouse or touch.
		public static void Key(KeyCode key, bool down) { (down ? Input.down : Input.up).Add(key); }

		public static void Mouse(bool held, float x, float y) {
			if (Input.held && !held) Input.released = true;
			Input.held = held;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Run(float seconds) {
			for (float t = 0; t < seconds; t += 1 / 30f) Tick(1 / 30f);
		}

		public static void Tick(float seconds) {
			frame++;
			ticking = true;
			Time.deltaTime = seconds;
			Time.time += seconds;
			PhotonNetwork.Dispatch();
			foreach (var b in Scripts()) if (b.enabledNow && !b.started) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (var body in All<Rigidbody>()) if (body.useGravity && !body.isKinematic) {
				body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * seconds;
				body.transform.position = body.transform.position + body.velocity * seconds;
			}
			// Scripts made after Start's pass wait for the next frame, so one list serves the rest.
			var started = Scripts().Where(b => b.started).ToArray();
			foreach (var b in started) if (b.enabledNow) Call(b, "Update");
			foreach (var b in started)
				foreach (var r in b.routines.ToArray())
					if (b.enabledNow && r.frame < frame && Time.time >= r.wakeAt && !Step(r)) b.routines.Remove(r);
			foreach (var b in started) if (b.enabledNow) Call(b, "LateUpdate");
			foreach (var b in started) if (b.enabledNow) Call(b, "OnGUI");
			PhotonNetwork.Serialize();
			Input.EndFrame();
			ticking = false;
			if (levelToLoad >= 0) Application.Load(levelToLoad);
			levelToLoad = -1;
		}

		internal static bool Step(Routine r) {
			if (!r.body.MoveNext()) return false;
			var wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		internal static bool Live(GameObject g) { return !g.destroyed && !g.transform.root.gameObject.asset && g.activeInHierarchy; }

		static MonoBehaviour[] Scripts() { return All<MonoBehaviour>().ToArray(); }

		internal static IEnumerable<T> All<T>() where T : Component {
			return objects.ToArray().Where(Live).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		// Sends Awake and OnEnable to the scripts that became active, and OnDisable to those that
		// stopped being active.
		internal static void Refresh(GameObject root) {
			foreach (var g in root.Tree().ToArray())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
					bool live = Live(g) && !b.destroyed;
					if (live == b.enabledNow) continue;
					b.enabledNow = live;
					if (live) {
						if (!b.awoken) {
							b.awoken = true;
							Call(b, "Awake");
						}
						Call(b, "OnEnable");
					} else {
						b.routines.Clear();
						Call(b, "OnDisable");
					}
				}
		}

		// What Photon's callbacks and the app's pause use: the message goes to every active script.
		internal static void Broadcast(string methodName, object value) {
			foreach (var b in Scripts()) if (b.enabledNow) Call(b, methodName, value);
		}

		internal static MethodInfo Method(Type type, string name) {
			MethodInfo m;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out m)) {
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		internal static void Call(MonoBehaviour b, string name, params object[] args) {
			var m = Method(b.GetType(), name);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}
}
