/// <summary>
/// The mod's own zombie class, named by its entity classes in XML. Buff actions and patches single
/// it out by type (MinEventActionChangeModelLayer moves the model layer of the ones around the
/// player).
/// </summary>
public class EntityZombieSDX : EntityZombie
{
}
