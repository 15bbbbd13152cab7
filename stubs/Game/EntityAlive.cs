// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

public class EntityAlive : Entity
{
	public EntityBuffs Buffs;
	public Progression Progression;
	public EntityStats Stats = new EntityStats();
	public MinEventParams MinEventContext = new MinEventParams();
	public ChallengeJournal challengeJournal = new ChallengeJournal();
	public EntityAlive attackTarget;
	public EntityAlive revengeEntity;
	public byte factionId;
	public bool bDead;
	public bool Jumping;
	public bool Climbing;
	public bool Electrocuted;
	public float jumpDistance;
	public bool bIsChunkObserver;
	/// <summary>Where the entity goes to look (null: nowhere), and for how many ticks.</summary>
	public Vector3? investigatePos;
	public int investigateTicks;
	/// <summary>Ticks since the entity was last seen near a player; it despawns when they run high.</summary>
	public int despawnTicks;
	public float jumpHeightDiff;
	/// <summary>The entities this one has a line of sight to.</summary>
	public readonly List<EntityAlive> seen = new List<EntityAlive>();
	/// <summary>The buffs this entity was told have started.</summary>
	public readonly List<BuffValue> BuffsAdded = new List<BuffValue>();
	public string entityName = "";
	public string lootListOnDeath = "";
	/// <summary>Every event fired to this entity's buffs and items, in order.</summary>
	public readonly List<MinEventTypes> FiredEvents = new List<MinEventTypes>();
	public BiomeDefinition biomeStandingOn;
	public Equipment equipment = new Equipment();
	public Bag bag = new Bag();
	public Inventory inventory = new Inventory();
	public bool bPlayerStatsChanged;
	/// <summary>The particles and body parts attached to the entity, by name.</summary>
	public readonly System.Collections.Generic.List<string> particles = new System.Collections.Generic.List<string>();

	public EntityAlive()
	{
		Buffs = new EntityBuffs(this);
		Progression = new Progression(this);
		MinEventContext.Self = this;
	}

	public EntityAlive GetAttackTarget() => attackTarget;

	public int walkType;

	public virtual int GetWalkType() => walkType;

	public void SetRevengeTarget(EntityAlive _other)
	{
		revengeEntity = _other;
	}

	public bool CanSee(EntityAlive _other) => seen.Contains(_other);

	public bool HasInvestigatePosition => investigatePos.HasValue;

	public void SetInvestigatePosition(Vector3 pos, int ticks, bool isAlert = true)
	{
		investigatePos = pos;
		investigateTicks = ticks;
	}

	public void ResetDespawnTime()
	{
		despawnTicks = 0;
	}

	public void SetJumpDistance(float _distance, float _heightDiff)
	{
		jumpDistance = _distance;
		jumpHeightDiff = _heightDiff;
	}

	public void BuffAdded(BuffValue _buff)
	{
		BuffsAdded.Add(_buff);
	}

	public virtual int Health { get; set; } = 100;

	public bool IsDead() => Health <= 0;

	public void RemoveParticle(string _name) => particles.Remove(_name);

	public void RemovePart(string _name) => particles.Remove(_name);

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

	public virtual string EntityName => entityName;

	public virtual void SetEntityName(string _name)
	{
		entityName = _name;
	}

	public void FireEvent(MinEventTypes _eventType, bool _useInventory = true)
	{
		FiredEvents.Add(_eventType);
	}
}
