// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

/// <summary>Turns a value into the text a binding shows.</summary>
public class CachedStringFormatter<T>
{
	readonly Func<T, string> format;

	public CachedStringFormatter(Func<T, string> _format)
	{
		format = _format;
	}

	public string Format(T _value) => format(_value);
}

/// <summary>Turns two values into the text a binding shows.</summary>
public class CachedStringFormatter<T1, T2>
{
	public CachedStringFormatter(Func<T1, T2, string> _format)
	{
	}
}
