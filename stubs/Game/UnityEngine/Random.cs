// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>The engine's random numbers, from one seeded generator.</summary>
	public static class Random
	{
		public static System.Random generator = new System.Random(1);

		/// <summary>An int from min up to, but not including, max.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
	}
}
