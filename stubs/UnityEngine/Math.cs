// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Rect, Mathf, Random): the plain arithmetic, done with System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => N(this).Length();

		internal static Num.Vector3 N(Vector3 v) => new Num.Vector3(v.x, v.y, v.z);
		internal static Vector3 V(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => V(N(a) + N(b));
		public static Vector3 operator -(Vector3 a, Vector3 b) => V(N(a) - N(b));
		public static Vector3 operator -(Vector3 a) => V(-N(a));
		public static Vector3 operator *(Vector3 a, float d) => V(N(a) * d);
		public static Vector3 operator *(float d, Vector3 a) => V(N(a) * d);
		public static Vector3 operator /(Vector3 a, float d) => V(N(a) / d);

		public static Vector3 Cross(Vector3 a, Vector3 b) => V(Num.Vector3.Cross(N(a), N(b)));
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		/** The angle in degrees between two directions */
		public static float Angle(Vector3 a, Vector3 b) {
			float d = a.magnitude * b.magnitude;
			return d == 0 ? 0 : (float)Math.Acos(Math.Clamp(Num.Vector3.Dot(N(a), N(b)) / d, -1, 1)) * Mathf.Rad2Deg;
		}

		/** Turns a towards b by t of the angle between them, the length going from a's to b's */
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			float angle = Angle(a, b), length = Mathf.Lerp(a.magnitude, b.magnitude, t);
			if (angle < 0.01f || angle > 179.99f) return Lerp(a, b, t);
			Vector3 axis = Cross(a, b);
			return Quaternion.AngleAxis(angle * t, axis) * (a / a.magnitude) * length;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		Num.Quaternion Q => new Num.Quaternion(x, y, z, w);
		static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		/** Turns z degrees about z, then x about x, then y about y, as Unity does */
		public static Quaternion Euler(float x, float y, float z) => From(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion AngleAxis(float angle, Vector3 axis) =>
			axis.magnitude == 0 ? identity : From(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(Vector3.N(axis)), angle * Mathf.Deg2Rad));
		public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.Q));

		/** The rotation whose forward is the given direction and whose up leans to world up */
		public static Quaternion LookRotation(Vector3 forward) {
			// A zero forward normalizes to NaN here, so the returned rotation is NaN. Unity
			// instead logs that the viewing vector is zero and returns identity.
			Num.Vector3 f = Num.Vector3.Normalize(Vector3.N(forward)), r = Num.Vector3.Cross(Num.Vector3.UnitY, f);
			r = r.LengthSquared() < 1e-6f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
			Num.Vector3 u = Num.Vector3.Cross(f, r);
			return From(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Q * b.Q);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.V(Num.Vector3.Transform(Vector3.N(v), q.Q));

		/** Degrees in 0..360 that Euler turns back into this rotation */
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float ex = (float)Math.Asin(Math.Clamp(-m12, -1, 1)), ey, ez = 0;
				if (Math.Abs(m12) < 0.9999f) {
					ey = (float)Math.Atan2(m02, m22);
					ez = (float)Math.Atan2(m10, m11);
				} else {
					ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float a) {
			a %= 360;
			return a < 0 ? a + 360 : a;
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public override bool Equals(object o) => o is Rect r && r == this;
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
	}

	public static class Mathf {
		public const float PI = (float)Math.PI, Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
		public static float Abs(float f) => Math.Abs(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/** A whole number from min up to but not including max */
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
		/** A number from min to max, both included */
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
