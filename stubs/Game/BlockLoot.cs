// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A block that holds loot.</summary>
public class BlockLoot : Block
{
	public BlockLoot()
	{
		HasTileEntity = true;
	}
}
