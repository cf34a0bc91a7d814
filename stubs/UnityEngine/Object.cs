// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour. Plain C#; the frame loop in Engine.cs runs the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Takes effect at once, sending OnDisable and removing the object before this call
		/// returns; Unity defers destruction to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			var go = obj as GameObject;
			if (go != null) {
				go.Destroy();
			} else {
				var c = (Component)obj;
				c.destroyed = true;
				Engine.Refresh(c.gameObject);
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object obj) {
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component { return Engine.All<T>().ToArray(); }

		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies the whole hierarchy. Public fields are copied, and those that point inside the
		// copied hierarchy are pointed at the copy.
		static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.localRotation = rotation;
			}
			foreach (var pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Only public fields are copied, so private and [SerializeField] fields of the
				// copy keep their initial values, while Unity copies every serialized field.
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			}
			Engine.Refresh(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in source.transform.children)
				Copy(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			// Only arrays are copied element by element; a List field is shared by the original
			// and the copy, where Unity gives the copy its own list.
			var array = value as Array;
			if (array != null) {
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			var obj = value as Object;
			Object mapped;
			return !ReferenceEquals(obj, null) && map.TryGetValue(obj, out mapped) ? mapped : value;
		}
	}

	public sealed class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		internal bool self = true, keep, asset;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = (T)Attach(new T());
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		// Calls the method of that name, public or private, on every script of this object.
		public void SendMessage(string methodName, object value = null) {
			// Also reaches scripts of inactive objects, and does nothing when no script has the
			// method; Unity sends no messages to inactive objects and by default logs an error
			// when there is no receiver.
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}

		public void SetActive(bool value) {
			self = value;
			Engine.Refresh(this);
		}

		internal void Destroy() {
			foreach (var g in Tree()) {
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			Engine.Refresh(this);
			foreach (var g in Tree()) Engine.objects.Remove(g);
			transform.Attach(null);
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && Engine.Live(g)); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && Engine.Live(g)); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public sealed class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		// Rotations are kept as Euler angles; a parent's rotation does not turn its children.
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion localRotation {
			get { return new Quaternion { euler = eulerAngles }; }
			set { eulerAngles = value.euler; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				Attach(value);
				position = world;
				Engine.Refresh(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		internal void Attach(Transform newParent) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

		// Turns by the Euler angles in Unity's order: Z, then X, then Y.
		public Vector3 TransformDirection(Vector3 v) {
			double z = eulerAngles.z * Math.PI / 180, x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(x) - v.z * Math.Sin(x)), (float)(v.y * Math.Sin(x) + v.z * Math.Cos(x)));
			return new Vector3((float)(v.x * Math.Cos(y) + v.z * Math.Sin(y)), v.y, (float)(-v.x * Math.Sin(y) + v.z * Math.Cos(y)));
		}
	}

	public class MonoBehaviour : Component {
		internal bool enabledNow, awoken, started;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

		public void StartCoroutine(IEnumerator routine) {
			var r = new Engine.Routine { body = routine };
			if (Engine.Step(r)) routines.Add(r);
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}
	}
}
