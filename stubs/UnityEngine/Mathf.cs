// Stand-in for the Unity engine's math types (Mathf), written for this project.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Tan(float f) { return MathF.Tan(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }

		public static float Abs(float f) { return MathF.Abs(f); }

		/// <summary>1 for zero and positive values, -1 for negative ones.</summary>
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Min(float a, float b) { return a < b ? a : b; }

		/// <summary>Smallest value, or 0 when none are given.</summary>
		public static float Min(params float[] values)
		{
			int len = values.Length;
			if (len == 0)
				return 0f;
			float m = values[0];
			for (int i = 1; i < len; i++)
			{
				if (values[i] < m)
					m = values[i];
			}
			return m;
		}

		public static int Min(int a, int b) { return a < b ? a : b; }

		public static float Max(float a, float b) { return a > b ? a : b; }

		/// <summary>Largest value, or 0 when none are given.</summary>
		public static float Max(params float[] values)
		{
			int len = values.Length;
			if (len == 0)
				return 0f;
			float m = values[0];
			for (int i = 1; i < len; i++)
			{
				if (values[i] > m)
					m = values[i];
			}
			return m;
		}

		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Floor(float f) { return MathF.Floor(f); }

		/// <summary>Rounds to the nearest integer; halves go to the even neighbour (2.5 gives 2).</summary>
		public static float Round(float f) { return MathF.Round(f); }

		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static float Clamp01(float value)
		{
			if (value < 0f)
				return 0f;
			if (value > 1f)
				return 1f;
			return value;
		}

		/// <summary>Interpolates from a to b with t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		/// <summary>Shortest difference from current to target in degrees, -180..180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f)
				delta -= 360f;
			return delta;
		}

		/// <summary>Wraps t into 0..length (like a modulo that is never negative).</summary>
		public static float Repeat(float t, float length)
		{
			return Clamp(t - MathF.Floor(t / length) * length, 0f, length);
		}
	}
}
