// Stand-in for the handheld SDK's Sce.PlayStation.Core: only the members the game calls.
// It draws and plays nothing; the value math is real.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 Zero { get { return new Vector2(0.0f, 0.0f); } }

		public float LengthSquared()
		{
			return X * X + Y * Y;
		}

		public Vector2 Normalize()
		{
			float length = (float)Math.Sqrt(LengthSquared());
			return new Vector2(X / length, Y / length);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.X, -a.Y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.X * f, a.Y * f); }
		public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.X * b.X, a.Y * b.Y); }
	}

	public static class FMath
	{
		public static float Abs(float x)
		{
			return Math.Abs(x);
		}

		public static int Sign(float x)
		{
			return Math.Sign(x);
		}
	}

	public struct Rectangle
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;
	}
}

namespace Sce.PlayStation.Core.Imaging
{
}
