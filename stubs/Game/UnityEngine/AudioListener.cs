// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>Where sounds are heard from; volume is the listener's overall volume.</summary>
	public class AudioListener : Component
	{
		public static float volume = 1f;
	}
}
