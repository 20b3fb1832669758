// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Rect, Color, Ray, Mathf, Random):
// only the members the game's scripts call, plus the few the stand-in engine uses itself.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public void Normalize()
		{
			float fLength = magnitude;
			this = fLength > 1e-5f ? this * (1 / fLength) : zero;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		/// <summary>
		/// In this stub, any index other than 0 or 1 reads and writes z, whereas Unity throws
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		internal float this[int uAxis]
		{
			get { return uAxis == 0 ? x : uAxis == 1 ? y : z; }
			set { if (uAxis == 0) x = value; else if (uAxis == 1) y = value; else z = value; }
		}
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	/// <summary>Rotation. The all-zero value that `new Quaternion()` gives acts as identity.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal Quaternion Normalized()
		{
			float fLength = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return fLength < 1e-6f ? identity : new Quaternion(x / fLength, y / fLength, z / fLength, w / fLength);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal Quaternion Inverse() { Quaternion q = Normalized(); return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>Unity's order: z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(Vector3 v)
		{
			return Axis(1, v.y) * Axis(0, v.x) * Axis(2, v.z);
		}
		static Quaternion Axis(int uAxis, float fDegrees)
		{
			double fHalf = fDegrees * Math.PI / 360;
			Quaternion q = new Quaternion(0, 0, 0, (float)Math.Cos(fHalf));
			float fSin = (float)Math.Sin(fHalf);
			if (uAxis == 0) q.x = fSin; else if (uAxis == 1) q.y = fSin; else q.z = fSin;
			return q;
		}
		internal Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized();
				double fSinX = 2 * (q.w * q.x - q.y * q.z);
				fSinX = Math.Max(-1, Math.Min(1, fSinX));
				double fX = Math.Asin(fSinX), fY, fZ;
				if (Math.Abs(fSinX) > 0.9999)
				{
					fY = Math.Atan2(-2 * (q.x * q.z - q.w * q.y), 1 - 2 * (q.y * q.y + q.z * q.z));
					fZ = 0;
				}
				else
				{
					fY = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
					fZ = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
				}
				return new Vector3(Degrees(fX), Degrees(fY), Degrees(fZ));
			}
		}
		/// <summary>In [0, 360), snapped to whole degrees when within a rounding error of one.</summary>
		static float Degrees(double fRadians)
		{
			double fDegrees = fRadians * 180 / Math.PI;
			if (Math.Abs(fDegrees - Math.Round(fDegrees)) < 1e-3) fDegrees = Math.Round(fDegrees);
			fDegrees %= 360;
			if (fDegrees < 0) fDegrees += 360;
			return fDegrees >= 360 ? 0 : (float)fDegrees;
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			a = a.Normalized(); b = b.Normalized();
			t = Math.Max(0, Math.Min(1, t));
			double fDot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (fDot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); fDot = -fDot; }
			double fA = 1 - t, fB = t;
			if (fDot < 0.9995)
			{
				double fAngle = Math.Acos(fDot), fSin = Math.Sin(fAngle);
				fA = Math.Sin((1 - t) * fAngle) / fSin;
				fB = Math.Sin(t * fAngle) / fSin;
			}
			return new Quaternion((float)(fA * a.x + fB * b.x), (float)(fA * a.y + fB * b.y), (float)(fA * a.z + fB * b.z), (float)(fA * a.w + fB * b.w)).Normalized();
		}
		/// <summary>The all-zero value read as identity.</summary>
		Quaternion Fixed() { return x == 0 && y == 0 && z == 0 && w == 0 ? identity : this; }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			a = a.Fixed(); b = b.Fixed();
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		/// <summary>
		/// This stub normalizes q before rotating, so a quaternion that is not of unit length only
		/// rotates v. Unity applies it as given, which for such a quaternion also scales and skews
		/// the result.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			q = q.Normalized();
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(float fX, float fY) { return fX >= x && fX < x + width && fY >= y && fY < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; direction.Normalize(); this.direction = direction; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		internal static System.Random rand = new System.Random();
		/// <summary>min inclusive, max exclusive, as Unity's int Range.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rand.Next(min, max); }
	}
}
