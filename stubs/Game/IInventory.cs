// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Somewhere items can be moved to: a backpack, a container.</summary>
public interface IInventory
{
}
