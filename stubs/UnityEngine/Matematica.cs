// A plain stand-in for the Unity engine: vectors, rotations and the math helpers that the game's scripts
// call, computed for real in Unity's conventions (+Y up, +Z forward, Euler degrees applied Z, X, then Y).
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		internal static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		/// Turns current toward target by at most maxRadiansDelta and moves its length toward the target's by
		/// at most maxMagnitudeDelta. From a zero vector there is no direction to turn, so it just grows.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float lc = current.magnitude, lt = target.magnitude;
			if (lc < 1e-5f || lt < 1e-5f)
				return current + (target - current).normalized * Math.Min(maxMagnitudeDelta, (target - current).magnitude);
			Vector3 a = current / lc, b = target / lt;
			float angulo = (float)Math.Acos(Mathf.Clamp(Dot(a, b), -1f, 1f));
			Vector3 direccion = b;
			if (angulo > maxRadiansDelta)
			{
				Vector3 eje = Cross(a, b);
				if (eje.sqrMagnitude < 1e-10f) eje = Cross(a, Math.Abs(a.y) < 0.9f ? up : right);
				direccion = Quaternion.AngleAxisRad(maxRadiansDelta, eje.normalized) * a;
			}
			float largo = lc + Mathf.Clamp(lt - lc, -maxMagnitudeDelta, maxMagnitudeDelta);
			return direccion * largo;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		internal static Vector3 De(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }
		internal static Quaternion De(Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		internal static Quaternion AngleAxisRad(float radianes, Vector3 eje)
		{
			return De(Num.Quaternion.CreateFromAxisAngle(eje.normalized.N, radianes));
		}

		/// Degrees; Z is applied first, then X, then Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxisRad(y * Mathf.Deg2Rad, Vector3.up) * AngleAxisRad(x * Mathf.Deg2Rad, Vector3.right) * AngleAxisRad(z * Mathf.Deg2Rad, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 angulos) { return Euler(angulos.x, angulos.y, angulos.z); }

		/// Euler angles in degrees, each in [0, 360), that give this rotation back through Euler.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float ax = (float)Math.Asin(Mathf.Clamp(-f.y, -1f, 1f));
				float ay, az;
				if (Math.Cos(ax) > 1e-4)
				{
					ay = (float)Math.Atan2(f.x, f.z);
					az = (float)Math.Atan2(r.y, u.y);
				}
				else
				{
					ay = (float)Math.Atan2(-r.z, r.x);
					az = 0;
				}
				return new Vector3(Grados(ax), Grados(ay), Grados(az));
			}
		}

		static float Grados(float radianes)
		{
			float g = radianes * Mathf.Rad2Deg % 360f;
			if (g < 0) g += 360f;
			return g >= 359.9999f ? 0f : g;
		}

		public static Quaternion Inverse(Quaternion q) { return De(Num.Quaternion.Inverse(q.N)); }

		public static Quaternion FromToRotation(Vector3 desde, Vector3 hasta)
		{
			Vector3 a = desde.normalized, b = hasta.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f)
			{
				Vector3 eje = Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
				return AngleAxisRad(Mathf.PI, eje);
			}
			Vector3 c = Vector3.Cross(a, b);
			return De(Num.Quaternion.Normalize(new Num.Quaternion(c.x, c.y, c.z, 1 + d)));
		}

		/// The rotation whose forward is the given direction and whose up is as near +Y as it can be;
		/// a zero direction gives identity.
		public static Quaternion LookRotation(Vector3 adelante)
		{
			Vector3 z = adelante.normalized;
			if (z.sqrMagnitude < 1e-10f) return identity;
			Vector3 x = Vector3.Cross(Vector3.up, z);
			if (x.sqrMagnitude < 1e-10f) return FromToRotation(Vector3.forward, z);
			x = x.normalized;
			Vector3 y = Vector3.Cross(z, x);
			Num.Matrix4x4 m = new Num.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
			return De(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return De(Num.Quaternion.Slerp(a.N, b.N, Mathf.Clamp01(t)));
		}

		/// Straight interpolation, normalized afterwards, along the shorter way.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			Num.Quaternion qa = a.N, qb = b.N;
			if (Num.Quaternion.Dot(qa, qb) < 0) qb = Num.Quaternion.Negate(qb);
			Num.Quaternion q = qa * (1 - t) + qb * t;
			return q.Length() < 1e-6f ? identity : De(Num.Quaternion.Normalize(q));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return De(Num.Quaternion.Concatenate(b.N, a.N)); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.De(Num.Vector3.Transform(v.N, q.N)); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		internal static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		internal bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height); }
	}

	/// A screen point, as the host taps it.
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Color
	{
		/// <summary>
		/// This stub has no alpha and keeps its channels private, unlike Unity's Color, which has
		/// public r, g, b and a fields.
		/// </summary>
		float r, g, b;
		Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
		public static implicit operator int(LayerMask m) { return m.value; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed makes every run draw the same numbers; Unity seeds its generator
		/// differently on each start.
		/// </summary>
		internal static System.Random generador = new System.Random(1);

		/// <summary>
		/// This stub never returns max, while Unity's float Range can return max as well.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generador.NextDouble() * (max - min); }
		/// The upper bound is left out.
		public static int Range(int min, int max) { return max > min ? generador.Next(min, max) : min; }
	}
}
