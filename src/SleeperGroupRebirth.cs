/// <summary>
/// Pairs an entity id with a biome id, both defaulting to zero.
/// </summary>
public class SleeperGroupRebirth
{
    public int entityId = 0;
    public int biome = 0;

    public SleeperGroupRebirth()
    {

    }
}
