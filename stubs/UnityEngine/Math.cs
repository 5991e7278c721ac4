// Stand-in for the Unity engine, which is not here: the maths types that the scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// Turns euler.z degrees about z, then euler.x about x, then euler.y about y.
		/// </summary>
		public static Quaternion Euler (Vector3 euler) {
			return Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);
		}

		static Quaternion Axis (float x, float y, float z, float degrees) {
			float sin = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(degrees * Math.PI / 360));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>
		/// Rotates v: v + w t + q × t, where t = 2 q × v.
		/// </summary>
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)Math.Round(f);
		}

		public static float Abs (float f) {
			return Math.Abs(f);
		}

		/// <summary>
		/// t is clamped to 0..1, as the engine does.
		/// </summary>
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		/// <summary>
		/// True where the boxes overlap or touch on every axis.
		/// </summary>
		public bool Intersects (Bounds other) {
			return Math.Abs(center.x - other.center.x) * 2 <= size.x + other.size.x
				&& Math.Abs(center.y - other.center.y) * 2 <= size.y + other.size.y
				&& Math.Abs(center.z - other.center.z) * 2 <= size.z + other.size.z;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>
	/// Kept as its translation, rotation and scale, which is all that TRS makes.
	/// </summary>
	public struct Matrix4x4 {
		internal Vector3 translation, scale;
		internal Quaternion rotation;
		public static readonly Matrix4x4 identity = TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			Matrix4x4 matrix = new Matrix4x4();
			matrix.translation = pos;
			matrix.rotation = q;
			matrix.scale = s;
			return matrix;
		}
	}
}
