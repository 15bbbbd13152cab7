// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class EntityAlive : Entity
{
	public EntityBuffs Buffs;
	public Progression Progression;
	public int Health = 100;

	public EntityAlive()
	{
		Buffs = new EntityBuffs(this);
		Progression = new Progression(this);
	}

	public bool IsDead() => Health <= 0;

	/// <summary>Takes the damage off its health; returns the damage dealt.</summary>
	public virtual int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		if (IsDead())
		{
			return 0;
		}
		int dealt = System.Math.Min(_strength, Health);
		Health -= dealt;
		return dealt;
	}
}
