// Stand-in for the Unity engine's math types (Random), written for this project.
using System;

namespace UnityEngine
{
	/// <summary>Shared pseudo-random source; InitState(seed) makes the sequence repeatable.</summary>
	public static class Random
	{
		static System.Random s_Generator = new System.Random();

		/// <summary>Restarts the sequence from the given seed.</summary>
		public static void InitState(int seed)
		{
			s_Generator = new System.Random(seed);
		}

		/// <summary>Random number in 0..1 (both ends included).</summary>
		public static float value
		{
			get { return (float)s_Generator.NextDouble(); }
		}

		/// <summary>Random float between min and max (both ends included).</summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		/// <summary>
		/// Random int from minInclusive up to but not including maxExclusive; minInclusive when the
		/// two are equal. When maxExclusive is below minInclusive the result lies in (maxExclusive, minInclusive].
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
				return (int)(minInclusive + (long)(s_Generator.NextDouble() * ((long)maxExclusive - minInclusive)));
			if (minInclusive > maxExclusive)
				return (int)(minInclusive - (long)(s_Generator.NextDouble() * ((long)minInclusive - maxExclusive)));
			return minInclusive;
		}

		/// <summary>Random point inside a circle of radius 1, uniformly spread.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * 2f * MathF.PI;
				float radius = MathF.Sqrt(value);
				return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
			}
		}
	}
}
