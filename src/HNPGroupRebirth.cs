/// <summary>
/// Holds an entity id with a gamestage range and a hordeNightChance that defaults to 10.
/// </summary>
public class HNPGroupRebirth
{
    public int entityId = 0;
    public int hordeNightChance = 10;
    public int gamestageStart = 0;
    public int gamestageEnd = 0;
    public int entitySpecial = 0;

    public HNPGroupRebirth()
    {

    }
}
