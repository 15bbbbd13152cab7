// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A loaded sound.</summary>
	public class AudioClip : Object
	{
	}
}
