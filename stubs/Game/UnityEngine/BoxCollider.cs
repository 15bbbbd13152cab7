// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}
}
