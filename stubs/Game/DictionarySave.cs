// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A dictionary the host saves with the game; Dict is the dictionary itself.</summary>
public class DictionarySave<TKey, TValue> : Dictionary<TKey, TValue>
{
	public Dictionary<TKey, TValue> Dict => this;

	/// <summary>Adds or replaces the value under the key.</summary>
	public new void Add(TKey _key, TValue _value) => this[_key] = _value;

	public DictionarySave()
	{
	}

	public DictionarySave(IEqualityComparer<TKey> _comparer) : base(_comparer)
	{
	}

	public void CopyValuesTo(IList<TValue> _list)
	{
		foreach (TValue value in Values)
		{
			_list.Add(value);
		}
	}
}
