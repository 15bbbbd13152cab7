// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's explored map: the map data of each explored chunk (by chunk key), and which changed since the last save.</summary>
public class MapChunkDatabase
{
	public readonly Dictionary<long, int> catalog = new Dictionary<long, int>();
	public readonly List<ushort[]> database = new List<ushort[]>();
	public readonly HashSet<long> dirty = new HashSet<long>();
}
