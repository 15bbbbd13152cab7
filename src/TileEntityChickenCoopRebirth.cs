/// <summary>
/// Tile entity of a chicken coop: it gathers ticks toward its next produce the way a planted crop
/// gathers them toward its harvest, and keeps and writes them the same way.
/// </summary>
public class TileEntityChickenCoopRebirth : TileEntityPlantGrowingRebirth
{
    public TileEntityChickenCoopRebirth(Chunk _chunk) : base(_chunk)
    {
    }
}
