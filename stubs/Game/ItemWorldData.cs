// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What an item class keeps for one of its items lying in the world.</summary>
public class ItemWorldData
{
}
