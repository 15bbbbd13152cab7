// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A dictionary that also keeps its values in a list, in the order they were added.</summary>
public class DictionaryList<TKey, TValue>
{
	public readonly Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
	public readonly List<TValue> list = new List<TValue>();

	public int Count => list.Count;

	public void Add(TKey _key, TValue _value)
	{
		Remove(_key);
		dict[_key] = _value;
		list.Add(_value);
	}

	public bool Remove(TKey _key)
	{
		if (!dict.TryGetValue(_key, out TValue value))
		{
			return false;
		}
		dict.Remove(_key);
		list.Remove(value);
		return true;
	}
}
