// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A dictionary the host saves with the game; Dict is the dictionary itself.</summary>
public class DictionarySave<TKey, TValue>
{
	public Dictionary<TKey, TValue> Dict { get; } = new Dictionary<TKey, TValue>();

	public TValue this[TKey _key] => Dict[_key];

	public int Count => Dict.Count;

	public void Add(TKey _key, TValue _value) => Dict[_key] = _value;

	public bool TryGetValue(TKey _key, out TValue _value) => Dict.TryGetValue(_key, out _value);

	public bool ContainsKey(TKey _key) => Dict.ContainsKey(_key);

	public bool Remove(TKey _key) => Dict.Remove(_key);
}
