// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public enum EnumDamageSource
{
	Internal,
	External
}

/// <summary>Where damage comes from and of what type.</summary>
public class DamageSource
{
	public EnumDamageSource damageSource;
	public EnumDamageTypes damageType;
	/// <summary>The item that dealt the damage, if any.</summary>
	public ItemValue AttackingItem;

	public DamageSource(EnumDamageSource _damageSource, EnumDamageTypes _damageType)
	{
		damageSource = _damageSource;
		damageType = _damageType;
	}

	public virtual int getEntityId() => -1;

	public EnumDamageTypes GetDamageType() => damageType;

	public EnumDamageSource GetSource() => damageSource;
}

/// <summary>Damage dealt by an entity.</summary>
public class DamageSourceEntity : DamageSource
{
	public int ownerEntityId;

	public DamageSourceEntity(EnumDamageSource _damageSource, EnumDamageTypes _damageType, int _damageSourceEntityId) : base(_damageSource, _damageType)
	{
		ownerEntityId = _damageSourceEntityId;
	}

	public override int getEntityId() => ownerEntityId;
}
