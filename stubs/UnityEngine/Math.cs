// Stand-in for the Unity engine's value types and maths: Vector2, Vector3, Color, Mathf, Random.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Vector2's default ToString shows one decimal place, (1.0, 2.0), which is the same fixed
	/// format that Unity's own Vector2 uses.
	/// </summary>
	[Serializable]
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator * (Vector2 v, float f) { return new Vector2 (v.x * f, v.y * f); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	[Serializable]
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	[Serializable]
	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }

		public static Color Lerp (Color from, Color to, float t) {
			t = Mathf.Clamp01 (t);
			return new Color (from.r * (1f - t) + to.r * t, from.g * (1f - t) + to.g * t, from.b * (1f - t) + to.b * t, from.a * (1f - t) + to.a * t);
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Clamp01 (float value) { return Math.Clamp (value, 0f, 1f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		/// <summary>
		/// The upper bound is excluded, as with Unity's int Range.
		/// </summary>
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }
	}
}
