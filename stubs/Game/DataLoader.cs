// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Loads assets from the game's and the mods' asset bundles; here, the assets registered under their paths.</summary>
public static class DataLoader
{
	public static readonly Dictionary<string, object> assets = new Dictionary<string, object>();

	public static T LoadAsset<T>(string _uri) where T : class => assets.TryGetValue(_uri, out object asset) ? asset as T : null;
}
