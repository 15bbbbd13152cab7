// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>Plays a clip on the object it is added to.</summary>
	public class AudioSource : Component
	{
	}
}
