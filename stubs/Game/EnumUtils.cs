// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;

public static class EnumUtils
{
	public static T Parse<T>(string _name, bool _ignoreCase = false) where T : struct => (T)Enum.Parse(typeof(T), _name, _ignoreCase);

	public static IEnumerable<T> Values<T>() where T : struct, Enum => (T[])Enum.GetValues(typeof(T));
}
