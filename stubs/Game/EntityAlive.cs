// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

public class EntityAlive : Entity
{
	public EntityBuffs Buffs;
	/// <summary>What its buffs or effects add to each passive effect.</summary>
	public readonly System.Collections.Generic.Dictionary<PassiveEffects, float> passiveEffects = new System.Collections.Generic.Dictionary<PassiveEffects, float>();
	public Progression Progression;
	public EntityStats Stats = new EntityStats();
	public MinEventParams MinEventContext = new MinEventParams();
	public ChallengeJournal challengeJournal = new ChallengeJournal();
	public EntityAlive attackTarget;
	public EntityAlive revengeEntity;
	public byte factionId;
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
		aiManager = new EAIManager();
		navigator = new PathNavigate(this);
		moveHelper = new EntityMoveHelper(this);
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

	public override bool IsDead() => bDead || Health <= 0;

	public void RemoveParticle(string _name) => particles.Remove(_name);

	public void RemovePart(string _name) => particles.Remove(_name);

	/// <summary>Takes the hit through its damage response; returns the damage dealt.</summary>
	public override int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		return damageEntityLocal(_damageSource, _strength, _criticalHit, _impulseScale).ModStrength;
	}

	/// <summary>Takes the hit here: its response (the strength, no more than the health left) goes to ProcessDamageResponseLocal.</summary>
	public DamageResponse damageEntityLocal(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		int dealt = IsDead() ? 0 : System.Math.Min(_strength, Health);
		var response = new DamageResponse { Source = _damageSource, Strength = dealt, ModStrength = dealt };
		ProcessDamageResponseLocal(response);
		return response;
	}

	public virtual string EntityName => entityName;

	public virtual void SetEntityName(string _name)
	{
		entityName = _name;
	}

	public void FireEvent(MinEventTypes _eventType, bool _bOnClient = true)
	{
		FiredEvents.Add(_eventType);
	}

	/// <summary>The kills credited to the killers: whoever is given the kill of this entity.</summary>
	public readonly List<EntityAlive> killsAwarded = new List<EntityAlive>();

	public void AwardKill(EntityAlive _killer) => killsAwarded.Add(_killer);

	public int GetModelLayer() => modelLayer;

	/// <summary>Moves the model to the layer (its tagged parts only, when tags are given); change: the layer it left is kept to go back to.</summary>
	public void SetModelLayer(int _layerId, bool change, string[] _tags) => SetModelLayer(_layerId);

	/// <summary>The body that collides with the world.</summary>
	public CharacterControllerAbstract m_characterController = new CharacterControllerAbstract();
	public EntityType entityType;
	public bool isSwimming;
	public bool bCanClimbLadders = true;
	public bool sleepingOrWakingUp;
	public bool IsRunning;
	/// <summary>Ticks since the entity was last hurt (0: not lately), and how much it ignores the pain (1: all).</summary>
	public int hasBeenAttackedTime;
	public float painResistPercent;
	/// <summary>How many swim strokes a second it makes, from x to y.</summary>
	public Vector2 swimStrokeRate = new Vector2(0f, 0f);
	/// <summary>How far (up) a jump toward an unreachable target reaches.</summary>
	public float jumpMaxDistance = 1f;
	public float moveForward;
	/// <summary>How tall the entity stands.</summary>
	public float height = 1.8f;

	/// <summary>Sets how fast the entity walks forward: the speed scaled by the forward share (0 to 1).</summary>
	public void SetMoveForwardWithModifiers(float _speedModifier, float _speedForward, bool _climbing = false) => moveForward = _speedModifier * _speedForward;

	public void SetMoveForward(float _moveForward) => moveForward = _moveForward;

	/// <summary>Turns toward the yaw (degrees) at most _yawSpeed a tick.</summary>
	public void SeekYaw(float _yaw, float _pitch, float _yawSpeed) => rotation.y = Mathf.MoveTowardsAngle(rotation.y, _yaw, _yawSpeed);

	/// <summary>Pushes the entity the way of the yaw (degrees).</summary>
	public void AddMotion(float _dir, float _speed) => motion += new Vector3(Mathf.Sin(_dir * Mathf.Deg2Rad), 0f, Mathf.Cos(_dir * Mathf.Deg2Rad)) * _speed;

	/// <summary>Moves the entity's motion toward the direction (x, z), by at most _maxMotion a tick.</summary>
	public void MakeMotionMoveToward(float _x, float _z, float _maxMotion, float _maxUpDown)
	{
		Vector3 target = new Vector3(_x, 0f, _z).normalized * _maxMotion;
		motion = new Vector3(Mathf.MoveTowards(motion.x, target.x, _maxMotion), motion.y, Mathf.MoveTowards(motion.z, target.z, _maxMotion));
	}

	/// <summary>An entity jumps when it stands on the ground and is not jumping already.</summary>
	public bool CanEntityJump() => onGround && !Jumping;

	public EAIManager aiManager;
	public PathNavigate navigator;
	public EntityMoveHelper moveHelper;
	public BodyDamage bodyDamage = new BodyDamage();
	/// <summary>Ticks the attack target is kept.</summary>
	public int attackTargetTime;
	/// <summary>The entity this one last hurt, and the one that hurt it this tick.</summary>
	public EntityAlive damagedTarget;
	public EntityAlive attackedNowBy;
	public bool IsEating;
	public bool IsSleeper;
	public bool IsBreakingBlocks;
	public bool IsBreakingDoors;
	public bool SleeperSupressLivingSounds;
	public Vector3 SleeperSpawnPosition;
	/// <summary>Where a chasing creature goes back to when it gives up; zero for none.</summary>
	public Vector3 ChaseReturnLocation;
	public Vector3 lookPosition;
	public float moveSpeedAggro = 1f;
	public float flEyeHeight = 1.6f;
	public int attackTimeoutTicks = 20;
	/// <summary>Attacks carried out (Attack(true)).</summary>
	public int attacksDone;
	public string soundGiveUp = "";

	public EntityAlive GetRevengeTarget() => revengeEntity;

	public void SetAttackTarget(EntityAlive _attackTarget, int _attackTargetTime)
	{
		attackTarget = _attackTarget;
		attackTargetTime = _attackTargetTime;
	}

	public EntityAlive GetDamagedTarget() => damagedTarget;

	public void ClearDamagedTarget()
	{
		damagedTarget = null;
	}

	public EntityAlive GetTargetIfAttackedNow() => attackedNowBy;

	/// <summary>Asks for a path to the position; the navigator gets it.</summary>
	public void FindPath(Vector3 _target, float _speed, bool _canBreak, EAIBase _aiTask)
	{
		GamePath.PathFinderThread.Instance.FindPath(this, _target, _speed, _canBreak, _aiTask);
	}

	public float GetMoveSpeedAggro() => moveSpeedAggro;

	public void ResumeSleeperPose()
	{
	}

	public void SetLookPosition(Vector3 _pos)
	{
		lookPosition = _pos;
	}

	public Vector3 getHeadPosition() => position + new Vector3(0f, GetEyeHeight(), 0f);

	public override float GetEyeHeight() => flEyeHeight;

	/// <summary>Turns to face the point (yaw only here).</summary>
	public void RotateTo(float _x, float _y, float _z, float _dYaw, float _dPitch)
	{
		rotation.y = Mathf.Atan2(_x - position.x, _z - position.z) * 57.29578f;
	}

	public virtual void PlayOneShot(string _clipName, bool _sound_in_head = false, bool _serverSignalOnly = false, bool _isUnique = false)
	{
	}

	public void PlayGiveUpSound() => PlayOneShot(soundGiveUp);

	/// <summary>With false, whether an attack can start (a live entity with a primary action in hand);
	/// with true, carries it out.</summary>
	public virtual bool Attack(bool bDown)
	{
		if (IsDead() || inventory.holdingItem.Actions[0] == null)
		{
			return false;
		}
		if (bDown)
		{
			attacksDone++;
		}
		return true;
	}

	public int GetAttackTimeoutTicks() => attackTimeoutTicks;

	public int GetMaxHealth() => (int)Stats.Health.BaseMax;

	/// <summary>Whether aim assist slows the look over this entity.</summary>
	public virtual bool IsValidAimAssistSlowdownTarget => true;

	/// <summary>The middle of the body, where aim snaps: a metre up from the feet.</summary>
	public Vector3 GetChestTransformPosition() => position + new Vector3(0f, 1f, 0f);

	public float speedForward;
	public float speedStrafe;
	public bool Crouching;
	/// <summary>Sleepers of this kind wake at once.</summary>
	public bool isAlwaysAwake;
	public bool IsSleeping;
	public float OverrideSize = 1f;
	public string soundDeath = "";
	/// <summary>The text shown over the entity while debugging.</summary>
	public string DebugNameInfo = "";
	public DataItem<bool> IsFlyMode = new DataItem<bool>(false);
	public DataItem<bool> IsNoCollisionMode = new DataItem<bool>(false);
	/// <summary>Set when the entity is thrown to the ground as a ragdoll.</summary>
	public bool ragdolled;

	/// <summary>Whether the entity with that id may hurt this one; any may here.</summary>
	public virtual bool CanDamageEntity(int _sourceEntityId) => true;

	/// <summary>Where the entity looks and aims: along its yaw.</summary>
	public virtual Vector3 GetLookVector() => GetForwardVector();

	/// <summary>Ticks the entity lived (OnUpdateLive).</summary>
	public int liveUpdates;

	/// <summary>The entity's update each tick while it lives (moving and animating, which isn't simulated here).</summary>
	public virtual void OnUpdateLive()
	{
		liveUpdates++;
	}

	/// <summary>Takes a hit: remembers who gave it and dies of a fatal one.</summary>
	public virtual void ProcessDamageResponseLocal(DamageResponse _dmResponse)
	{
		EntityAlive source = world?.GetEntity(_dmResponse.Source.getEntityId()) as EntityAlive;
		if (source != null && source != this)
		{
			attackedNowBy = source;
			source.damagedTarget = this;
		}
		Health -= _dmResponse.Strength;
		if (Health <= 0)
		{
			bDead = true;
		}
	}

	public void DoRagdoll(DamageResponse _dmResponse)
	{
		ragdolled = true;
	}

	public void SetupDebugNameHUD(bool _show)
	{
	}

	/// <summary>Wakes a sleeping entity.</summary>
	public void ConditionalTriggerSleeperWakeUp()
	{
		IsSleeping = false;
	}

	public void TriggerSleeperPose(int _pose)
	{
	}

	public float GetCVar(string _name) => Buffs.GetCustomVar(_name);

	/// <summary>Ends a stun: the _stunned cvar goes back to 0.</summary>
	public void ClearStun()
	{
		Buffs.SetCustomVar("_stunned", 0f);
	}

	/// <summary>On a ladder: the block the entity stands in is an elevator.</summary>
	public bool IsInElevator()
	{
		BlockValue block = world?.GetBlock(GetBlockPosition()) ?? BlockValue.Air;
		return block.Block.IsElevator(block.rotation);
	}

	/// <summary>The player the entity belongs to (a drone, a turret ...), -1 for none.</summary>
	public int belongsPlayerId = -1;

	/// <summary>Drops the entity's loot container (a looted corpse's bag).</summary>
	public void KillLootContainer()
	{
		lootContainer = null;
	}
}
