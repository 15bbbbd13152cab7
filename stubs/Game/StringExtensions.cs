// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

public static class StringExtensions
{
	public static bool EqualsCaseInsensitive(this string _a, string _b) => string.Equals(_a, _b, StringComparison.OrdinalIgnoreCase);

	public static bool ContainsCaseInsensitive(this string _a, string _b) => _a.IndexOf(_b, StringComparison.OrdinalIgnoreCase) >= 0;
}
