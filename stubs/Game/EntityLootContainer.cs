// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A container lying in the world as an entity (a dropped bag, a loot drop).</summary>
public class EntityLootContainer : Entity
{
	/// <summary>Any damage breaks it: it leaves the world.</summary>
	public override int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		world.RemoveEntity(entityId, EnumRemoveEntityReason.Killed);
		return _strength;
	}
}
