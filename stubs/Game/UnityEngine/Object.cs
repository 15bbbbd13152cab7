// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);
	}
}
