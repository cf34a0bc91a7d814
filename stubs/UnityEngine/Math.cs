// Stand-in for the Unity engine's value types: Vector3, Quaternion, Color and Rect, and Mathf.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
			t = Math.Max(0, Math.Min(1, t));
			return from + (to - from) * t;
		}

		// The angle in degrees, from 0 to 180.
		public static float Angle(Vector3 from, Vector3 to) {
			double lengths = Math.Sqrt(Dot(from, from) * Dot(to, to));
			if (lengths < 1e-15) return 0;
			return (float)(Math.Acos(Math.Max(-1, Math.Min(1, Dot(from, to) / lengths))) * 180 / Math.PI);
		}

		static double Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}

	// Holds Euler angles only: the stand-in's transforms rotate by Euler angles.
	public struct Quaternion {
		internal Vector3 euler;

		/// <summary>
		/// default(Quaternion) and identity are the same here, since zero Euler angles mean no
		/// turn; in Unity a default Quaternion is all zeros and not the identity.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
	}

	// GUI's rects, with y running from the top of the screen.
	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
	}

	public static class Mathf {
		public static int Max(int a, int b) { return a > b ? a : b; }
	}
}
