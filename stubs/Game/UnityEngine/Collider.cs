// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A shape that can be hit; its object's tag names the body part.</summary>
	public class Collider : Component
	{
	}
}
