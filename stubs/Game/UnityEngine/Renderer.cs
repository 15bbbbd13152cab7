// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>Draws its object.</summary>
	public class Renderer : Component
	{
	}
}
