// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A set that also keeps its items in a list, in the order they were added.</summary>
public class HashSetList<T>
{
	public readonly HashSet<T> hashSet = new HashSet<T>();
	public readonly List<T> list = new List<T>();

	public void Add(T _item)
	{
		if (hashSet.Add(_item))
		{
			list.Add(_item);
		}
	}

	public void Remove(T _item)
	{
		if (hashSet.Remove(_item))
		{
			list.Remove(_item);
		}
	}
}
