// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine.Audio
{
	/// <summary>A group of the audio mixer sounds are routed to.</summary>
	public class AudioMixerGroup : Object
	{
	}
}
