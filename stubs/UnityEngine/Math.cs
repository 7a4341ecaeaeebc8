// Stand-in for Unity's value types and math (UnityEngine): only what the game's scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0f) { }

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);

		// Unity rounds halves to even, as System.Math.Round does.
		public static int RoundToInt(float f) => (int)System.Math.Round(f);

		public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
	}

	public static class Random
	{
		// The upper bound is exclusive, as in Unity's int overload.
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	/// <summary>
	/// Empty in this stub, unlike Unity's AnimationCurve and Keyframe, which hold time and value
	/// keys.
	/// </summary>
	public class AnimationCurve { }

	public struct Keyframe { }
}
