// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static readonly List<WeakReference<Object>> live = new List<WeakReference<Object>>();

		public string name;

		public Object()
		{
			live.Add(new WeakReference<Object>(this));
		}

		public static void Destroy(Object obj)
		{
			live.RemoveAll(r => !r.TryGetTarget(out Object o) || o == obj);
		}

		/// <summary>Every live object of the type (not destroyed, still referenced).</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			live.RemoveAll(r => !r.TryGetTarget(out _));
			var found = new List<T>();
			foreach (WeakReference<Object> reference in live)
			{
				if (reference.TryGetTarget(out Object o) && o is T match)
				{
					found.Add(match);
				}
			}
			return found.ToArray();
		}

		/// <summary>A copy of the object; a component's copy sits on a new game object of the same name.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var copy = (T)original.MemberwiseClone();
			live.Add(new WeakReference<Object>(copy));
			if (copy is Component component)
			{
				component.gameObject = new GameObject(original.name);
				component.gameObject.components.Add(component);
			}
			return copy;
		}

		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);
	}
}
