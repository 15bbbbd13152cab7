// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
		/// <summary>Whether the component is on.</summary>
		public bool enabled = true;

		public Transform transform => gameObject?.transform;

		public T GetComponent<T>() where T : class => gameObject?.GetComponent<T>();

		public bool TryGetComponent<T>(out T component) where T : class
		{
			component = GetComponent<T>();
			return component != null;
		}

		/// <summary>The first component of type T on this object or on an object below it.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public bool CompareTag(string _tag) => gameObject != null && gameObject.tag == _tag;

		/// <summary>The components of type T on this object and on every object below it.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class => GetComponentsInChildren<T>();

		/// <summary>Every object's transform counts as one of its components.</summary>
		internal static void Collect<T>(Transform _transform, List<T> _found) where T : class
		{
			if (_transform is T self)
			{
				_found.Add(self);
			}
			foreach (Component component in _transform.gameObject.components)
			{
				if (component is T match)
				{
					_found.Add(match);
				}
			}
			foreach (Transform child in _transform.children)
			{
				Collect(child, _found);
			}
		}
	}
}
