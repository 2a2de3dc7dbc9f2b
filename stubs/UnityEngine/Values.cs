// Stand-in for the Unity engine's value types and screen: only the members the game calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down
		{
			get { return new Vector3(0, -1, 0); }
		}

		public static Vector3 right
		{
			get { return new Vector3(1, 0, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return "(" + Math.Round(x, 2) + ", " + Math.Round(y, 2) + ", " + Math.Round(z, 2) + ")";
		}
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red
		{
			get { return new Color(1, 0, 0, 1); }
		}

		public static Color green
		{
			get { return new Color(0, 1, 0, 1); }
		}

		public static Color blue
		{
			get { return new Color(0, 0, 1, 1); }
		}

		public override string ToString()
		{
			// Red, green and blue print by name in this stub, unlike Unity, which prints every
			// color as RGBA with its four components.
			return Equals(red) ? "red" : Equals(green) ? "green" : Equals(blue) ? "blue" : "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>A phone held upright.</summary>
	public static class Screen
	{
		/// <summary>
		/// Fixed here, unlike Unity, where the screen size is read from the display at run time.
		/// </summary>
		public const int width = 1080;
		public const int height = 1920;
	}
}
