/// <summary>
/// Tile entity of a planted crop: the ticks it has grown so far.
/// </summary>
public class TileEntityPlantGrowingRebirth : TileEntity
{
    public ulong AccumulatedTicks = 0;

    public TileEntityPlantGrowingRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
