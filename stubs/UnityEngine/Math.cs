// A plain stand-in for the Unity engine: the value types and static helpers that src/ calls, written from those callers.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x*x + y*y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x*d, a.y*d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2(a.x/d, a.y/d); }
		/// <summary>
		/// Compares exactly. Unity's Vector2 == counts vectors within about 1e-5 of each other as
		/// equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y) : this(x, y, 0) {}
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x*x + y*y + z*z); } }
		// A vector too short to have a direction normalizes to zero.
		public Vector3 normalized { get { return magnitude > 1e-5f ? this/magnitude : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x/d, a.y/d, a.z/d); }
		/// <summary>
		/// Also exact, where Unity's Vector3 == allows a difference of about 1e-5.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			float half = angle/Mathf.Rad2Deg/2;
			Vector3 v = axis.normalized*(float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// Blends the components along the shorter way round, then normalizes.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float s = a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w < 0 ? -t : t;
			Quaternion q = new Quaternion(a.x*(1 - t) + b.x*s, a.y*(1 - t) + b.y*s, a.z*(1 - t) + b.z*s, a.w*(1 - t) + b.w*s);
			float length = (float)Math.Sqrt(q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w);
			return new Quaternion(q.x/length, q.y/length, q.z/length, q.w/length);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
				a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
				a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
				a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q*new Quaternion(v.x, v.y, v.z, 0)*new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180/Math.PI);

		public static int Min (int a, int b) { return Math.Min(a, b); }
		public static float Min (float a, float b) { return Math.Min(a, b); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
		public static float Max (float a, float b) { return Math.Max(a, b); }
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random {
		static readonly System.Random sRandom = new System.Random();

		/// <summary>
		/// Never reaches 1, unlike Unity's Random.value, whose range includes 1.0.
		/// </summary>
		public static float value { get { return (float)sRandom.NextDouble(); } }

		// The upper bound is excluded.
		public static int Range (int min, int max) { return sRandom.Next(min, max); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	// The host sets the screen's size.
	public static class Screen {
		/// <summary>
		/// These are fields fixed at 800 by 600 unless the host changes them. Unity's Screen.width
		/// and height are read-only and report the real window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}
}
