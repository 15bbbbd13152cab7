// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Read access to the blocks of the world.</summary>
public interface IBlockAccess
{
}
