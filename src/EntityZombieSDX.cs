/// <summary>
/// The mod's own zombie class, named by its entity classes in XML. Buff actions and patches single
/// it out by type (MinEventActionChangeModelLayer moves the model layer of the ones around the
/// player). It carries extra tags of its own; the server syncs them, its name and its death loot
/// list to clients.
/// </summary>
public class EntityZombieSDX : EntityZombie
{
    public string otherTags = "";
}
