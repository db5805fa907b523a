// Stand-in for the Unity engine (not the real one): the math types the game's scripts use.
using SN = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)System.Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3();
		public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		internal SN.Vector3 Num => new SN.Vector3(x, y, z);
		internal static Vector3 From(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal static Quaternion identity => new Quaternion(0, 0, 0, 1);
		const float Rad = (float)System.Math.PI / 180f;
		// Applied z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) => From(SN.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		internal static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
		internal static Quaternion AngleAxis(float degrees, Vector3 axis) => From(SN.Quaternion.CreateFromAxisAngle(SN.Vector3.Normalize(axis.Num), degrees * Rad));
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(SN.Quaternion.Concatenate(b.Num, a.Num));
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(SN.Vector3.Transform(v.Num, q.Num));
		internal Quaternion inverse => From(SN.Quaternion.Inverse(Num));
		internal SN.Quaternion Num => (x == 0 && y == 0 && z == 0 && w == 0) ? SN.Quaternion.Identity : new SN.Quaternion(x, y, z, w);
		internal static Quaternion From(SN.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		// Euler angles in degrees, each in [0, 360), read back from the rotated axes.
		internal Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3(0, 0, 1), r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
				float ex = (float)System.Math.Asin(Mathf.Clamp(-f.y, -1, 1)), ey = (float)System.Math.Atan2(f.x, f.z), ez = (float)System.Math.Atan2(r.y, u.y);
				return new Vector3(Wrap(ex / Rad), Wrap(ey / Rad), Wrap(ez / Rad));
			}
		}
		static float Wrap(float d) { d %= 360f; if (d < 0) d += 360f; return d >= 359.9995f ? 0 : d; }

		internal static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			SN.Vector3 f = SN.Vector3.Normalize(forward.Num), r = SN.Vector3.Cross(up.Num, f);
			if (r.LengthSquared() < 1e-8f) r = SN.Vector3.Cross(new SN.Vector3(1, 0, 0), f).LengthSquared() < 1e-8f ? new SN.Vector3(0, 0, 1) : new SN.Vector3(1, 0, 0);
			r = SN.Vector3.Normalize(r);
			SN.Vector3 u = SN.Vector3.Cross(f, r);
			var m = new SN.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return From(SN.Quaternion.Normalize(SN.Quaternion.CreateFromRotationMatrix(m)));
		}
	}

	public static class Mathf {
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Max(float a, float b) => System.Math.Max(a, b);
		public static float Min(float a, float b) => System.Math.Min(a, b);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
