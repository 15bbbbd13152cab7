// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene object: a name, a transform and the components added to it.</summary>
	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string _name)
		{
			name = _name;
			transform = new Transform { gameObject = this };
		}

		public void SetActive(bool value) => activeSelf = value;

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) where T : class => Component.Collect(transform, results);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}
	}
}
