// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A plant that grows into its next block.</summary>
public class BlockPlantGrowing : Block
{
}
