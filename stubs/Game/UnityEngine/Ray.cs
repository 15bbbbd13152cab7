// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 _origin, Vector3 _direction)
		{
			origin = _origin;
			direction = _direction;
		}
	}
}
