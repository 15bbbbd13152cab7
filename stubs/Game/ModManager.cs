// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The mods the host loaded, by name.</summary>
public static class ModManager
{
	public static readonly List<Mod> loadedMods = new List<Mod>();

	public static Mod GetMod(string _modName, bool _onlyLoaded = false) => loadedMods.Find(m => m.Name == _modName);
}
