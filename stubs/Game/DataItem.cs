// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A value read from a config.</summary>
public class DataItem<T>
{
	public T Value;

	public DataItem(T _value)
	{
		Value = _value;
	}
}
