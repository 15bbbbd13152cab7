// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject?.transform;

		public T GetComponent<T>() where T : class => gameObject?.GetComponent<T>();
	}
}
