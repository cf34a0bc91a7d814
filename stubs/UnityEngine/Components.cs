// Stand-in for the Unity engine's built-in components. Nothing is drawn, played or animated: each
// keeps the state that scripts set and read. A Rigidbody falls in Engine.Tick; the stand-in
// detects no collisions.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Component {}

	// The host makes one to send OnCollisionEnter.
	public class Collision {
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public float pitch = 1;
		public void Play() { isPlaying = true; }
	}

	public class AnimationState {
		public float speed = 1;
	}

	// Keeps which clip plays and which are queued.
	public class Animation : Component {
		public string clip = "";
		public string playing;
		public List<string> queued = new List<string>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play() { Play(clip); }

		public void Play(string animation) {
			playing = animation;
			queued.Clear();
		}

		public void PlayQueued(string animation, QueueMode queue) { queued.Add(animation); }
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	// An orthographic camera that sees orthographicSize up and down from its position.
	public class Camera : Component {
		public int cullingMask = -1;
		public float orthographicSize = 5;

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p) {
			var d = p - transform.position;
			return new Vector3(0.5f + d.x / (2 * orthographicSize * Aspect), 0.5f + d.y / (2 * orthographicSize), d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			return transform.position + new Vector3((v.x - 0.5f) * 2 * orthographicSize * Aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
		}
	}
}
