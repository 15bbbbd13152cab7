// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The factions (npcs.xml) by id.</summary>
public class FactionManager
{
	public static FactionManager Instance;

	public readonly List<Faction> Factions = new List<Faction>();

	public Faction GetFactionByName(string _name) => Factions.Find(faction => faction.Name == _name);
}
