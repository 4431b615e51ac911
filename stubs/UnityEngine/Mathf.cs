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
		public static float Asin(float f) { return MathF.Asin(f); }
		public static float Acos(float f) { return MathF.Acos(f); }
		public static float Atan(float f) { return MathF.Atan(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Exp(float power) { return MathF.Exp(power); }
		public static float Log(float f) { return MathF.Log(f); }
		public static float Log(float f, float p) { return MathF.Log(f, p); }

		public static float Abs(float f) { return MathF.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }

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

		/// <summary>Smallest value, or 0 when none are given.</summary>
		public static int Min(params int[] values)
		{
			int len = values.Length;
			if (len == 0)
				return 0;
			int m = values[0];
			for (int i = 1; i < len; i++)
			{
				if (values[i] < m)
					m = values[i];
			}
			return m;
		}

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

		/// <summary>Largest value, or 0 when none are given.</summary>
		public static int Max(params int[] values)
		{
			int len = values.Length;
			if (len == 0)
				return 0;
			int m = values[0];
			for (int i = 1; i < len; i++)
			{
				if (values[i] > m)
					m = values[i];
			}
			return m;
		}

		public static float Floor(float f) { return MathF.Floor(f); }
		public static float Ceil(float f) { return MathF.Ceiling(f); }

		/// <summary>Rounds to the nearest integer; halves go to the even neighbour (2.5 gives 2).</summary>
		public static float Round(float f) { return MathF.Round(f); }

		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }

		/// <summary>Rounds to the nearest integer; halves go to the even neighbour (2.5 gives 2).</summary>
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }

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

		/// <summary>Like Lerp, but goes the short way round when the values are angles in degrees.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f)
				delta -= 360f;
			return a + delta * Clamp01(t);
		}

		/// <summary>Where value lies between a and b, as 0..1 (0 when a equals b).</summary>
		public static float InverseLerp(float a, float b, float value)
		{
			if (a != b)
				return Clamp01((value - a) / (b - a));
			return 0f;
		}

		/// <summary>Moves current towards target by at most maxDelta (a negative maxDelta moves away).</summary>
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (MathF.Abs(target - current) <= maxDelta)
				return target;
			return current + Sign(target - current) * maxDelta;
		}

		/// <summary>Like MoveTowards, but goes the short way round for angles in degrees.</summary>
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float deltaAngle = DeltaAngle(current, target);
			if (-maxDelta < deltaAngle && deltaAngle < maxDelta)
				return target;
			target = current + deltaAngle;
			return MoveTowards(current, target, maxDelta);
		}

		/// <summary>Shortest difference from current to target in degrees, -180..180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f)
				delta -= 360f;
			return delta;
		}

		/// <summary>
		/// Moves current towards target like a critically damped spring that takes about smoothTime
		/// seconds; currentVelocity is kept by the caller between calls. This stand-in has no
		/// overload that reads Time.deltaTime, so deltaTime must be passed.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;

			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;

			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;

			// Do not overshoot the target.
			if (originalTo - current > 0f == output > originalTo)
			{
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}

		/// <summary>SmoothDamp for angles in degrees, going the short way round.</summary>
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
		}

		/// <summary>Wraps t into 0..length (like a modulo that is never negative).</summary>
		public static float Repeat(float t, float length)
		{
			return Clamp(t - MathF.Floor(t / length) * length, 0f, length);
		}

		/// <summary>Goes from 0 up to length and back down as t increases.</summary>
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - MathF.Abs(t - length);
		}

		/// <summary>True when a and b are equal within a small relative tolerance.</summary>
		public static bool Approximately(float a, float b)
		{
			return MathF.Abs(b - a) < MathF.Max(0.000001f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), Epsilon * 8f);
		}
	}
}
