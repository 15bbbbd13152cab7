// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Vector3 min;
		public Vector3 max;

		/// <summary>The box of the given size around the center.</summary>
		public Bounds(Vector3 _center, Vector3 _size)
		{
			min = _center - _size * 0.5f;
			max = _center + _size * 0.5f;
		}

		public bool Contains(Vector3 _point)
		{
			return _point.x >= min.x && _point.x <= max.x && _point.y >= min.y && _point.y <= max.y && _point.z >= min.z && _point.z <= max.z;
		}
	}
}
