// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>The engine clock: the host (or a test) moves it.</summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.05f;
		public static float unscaledDeltaTime = 0.05f;
		public static int frameCount;
	}
}
