// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform => collider?.transform;
	}
}
