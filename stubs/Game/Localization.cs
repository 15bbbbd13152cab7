// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The localized texts by key; a key without a text gives the key itself.</summary>
public static class Localization
{
	public static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static bool Exists(string _key) => _key != null && texts.ContainsKey(_key);

	public static string Get(string _key, bool _caseInsensitive = false) => _key != null && texts.TryGetValue(_key, out string text) ? text : _key;
}
