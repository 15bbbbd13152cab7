/// <summary>
/// Tile entity of a manually powered light: the power it has left.
/// </summary>
public class TileEntityManualLightRebirth : TileEntity
{
    public int powerCount = 0;

    public TileEntityManualLightRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
