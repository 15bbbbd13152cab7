/// <summary>
/// The mod's own zombie class, named by its entity classes in XML. Buff actions and patches single
/// it out by type (MinEventActionChangeModelLayer moves the model layer of the ones around the
/// player). It carries extra tags of its own; the server syncs them, its name and its death loot
/// list to clients.
/// </summary>
public class EntityZombieSDX : EntityZombie
{
    public string otherTags = "";

    /// <summary>The player credited with the kill when the zombie died of a buff's damage over time (OnDeathPatch); -1 until then.</summary>
    public int entityThatKilledMeID = -1;

    /// <summary>
    /// How high (in blocks) the zombie can jump, and how tall a free gap it needs above a wall to
    /// jump into it (UpdateMoveHelperPatch): its class's MaxJumpHeight and MaxJumpSize, 1 and 2 by
    /// default, which is the plain zombie's jump.
    /// </summary>
    public float flMaxJumpHeight = 1f;
    public float flMaxJumpSize = 2f;

    public override void Init(int _entityClass)
    {
        base.Init(_entityClass);
        EntityClass.list[_entityClass].Properties.ParseFloat("MaxJumpHeight", ref flMaxJumpHeight);
        EntityClass.list[_entityClass].Properties.ParseFloat("MaxJumpSize", ref flMaxJumpSize);
    }
}
