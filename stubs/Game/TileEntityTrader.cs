// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The tile entity of a trader NPC: its stock.</summary>
public class TileEntityTrader : TileEntity
{
	public TileEntityTrader(Chunk _chunk) : base(_chunk)
	{
	}
}
