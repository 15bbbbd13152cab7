/// <summary>
/// The mod's screamer zombie, named by its entity class in XML. The wandering horde start counts
/// the living ones near a horde's start: while any live there, no herd sets out.
/// </summary>
public class EntityZombieScreamerRebirth : EntityZombieSDX
{
}
