// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static readonly Quaternion identity = new Quaternion { w = 1f };
	}
}
