/// <summary>
/// Tile entity of a farm plot: the water it holds and the most it can hold.
/// </summary>
public class TileEntityFarmPlotRebirth : TileEntity
{
    public int waterCount = 0;
    public int waterMax = 6;

    public TileEntityFarmPlotRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
