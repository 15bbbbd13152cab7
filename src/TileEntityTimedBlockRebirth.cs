/// <summary>
/// Tile entity of the temporary and timed blocks: counts the scheduled updates its block has had.
/// </summary>
public class TileEntityTimedBlockRebirth : TileEntity
{
    public int duration = 0;

    public TileEntityTimedBlockRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
