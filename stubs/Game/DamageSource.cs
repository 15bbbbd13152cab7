// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public enum EnumDamageSource
{
	Internal,
	External
}

public enum EnumDamageBonusType
{
	None,
	Sneak
}

/// <summary>Where damage comes from and of what type.</summary>
public class DamageSource
{
	public EnumDamageSource damageSource;
	public EnumDamageTypes damageType;
	/// <summary>The item that dealt the damage, if any.</summary>
	public ItemValue AttackingItem;
	/// <summary>The item that dealt it (null for none), the entity that made the source (-1: the dealer itself), and bonuses.</summary>
	public ItemClass ItemClass;
	public int CreatorEntityId = -1;
	public float DamageMultiplier = 1f;
	public EnumDamageBonusType BonusDamageType;
	/// <summary>Whether a second hit of the source right after the first is ignored.</summary>
	public bool ignoreConsecutiveDamages;

	public DamageSource(EnumDamageSource _damageSource, EnumDamageTypes _damageType)
	{
		damageSource = _damageSource;
		damageType = _damageType;
	}

	public virtual int getEntityId() => -1;

	public EnumDamageTypes GetDamageType() => damageType;

	public EnumDamageSource GetSource() => damageSource;

	public bool IsIgnoreConsecutiveDamages() => ignoreConsecutiveDamages;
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
