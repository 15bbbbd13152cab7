/// <summary>
/// Growing plant that keeps the sun and block light last measured at it.
/// </summary>
public class BlockPlantGrowingRebirth : BlockPlantGrowing
{
    public byte sunLight = 0;
    public byte blockLight = 0;
}
