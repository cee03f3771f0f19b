// Stands in for UnityEngine's value types and maths: Vector2, Vector3, Quaternion (kept as Euler angles), Color, Mathf, Random.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 down { get { return new Vector2 (0, -1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator * (Vector2 v, float d)
		{
			return new Vector2 (v.x * d, v.y * d);
		}

		/// <summary>
		/// Neither Lerp clamps t, unlike Unity's, which clamps it to the range 0 to 1.
		/// </summary>
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t)
		{
			return new Vector2 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public override string ToString ()
		{
			return $"({x:0.##}, {y:0.##})";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float d)
		{
			return new Vector3 (v.x * d, v.y * d, v.z * d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public override string ToString ()
		{
			return $"({x:0.##}, {y:0.##}, {z:0.##})";
		}
	}

	/// <summary>
	/// Holds only Euler angles, unlike Unity's Quaternion, which stores x, y, z and w; nothing here
	/// converts or combines rotations.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z)
		{
			return Euler (new Vector3 (x, y, z));
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Clamp01 (float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
