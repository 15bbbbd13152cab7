/// <summary>
/// Tile entity of a water tank: the water it holds.
/// </summary>
public class TileEntityWaterTankRebirth : TileEntity
{
    public int waterCount = 0;

    public TileEntityWaterTankRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
