// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex;
	}
}
