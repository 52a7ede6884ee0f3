// Stand-in for the game engine: Random, seeded from the GAME_SEED setting when it is given.
using System;

namespace UnityEngine
{
	/// <summary>Range(int, int) excludes max; Range(float, float) includes it. Reseeded at Engine.Reset.</summary>
	public static class Random
	{
		private static System.Random rng = Create();

		internal static void Reset()
		{
			rng = Create();
		}

		private static System.Random Create()
		{
			return int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed) ? new System.Random(seed) : new System.Random();
		}

		public static int Range(int min, int max)
		{
			return min < max ? rng.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>In [0, 1], both ends included.</summary>
		public static float value {
			get { return rng.Next(0, 16777217) / 16777216f; }
		}
	}
}
