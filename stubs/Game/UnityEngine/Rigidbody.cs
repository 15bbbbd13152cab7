// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A physics body; a kinematic one is moved by code, not by physics.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
