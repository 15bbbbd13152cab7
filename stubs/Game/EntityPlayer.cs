// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EntityPlayer : EntityAlive
{
	public ChunkManager.ChunkObserver ChunkObserver;
	public QuestJournal QuestJournal;
	public Party Party;
	public CompanionGroup companions = new CompanionGroup();
	public CompanionGroup Companions { get => companions; set => companions = value; }
	public List<Vector3i> droppedBackpackPositions = new List<Vector3i>();

	public EntityPlayer()
	{
		QuestJournal = new QuestJournal { OwnerPlayer = this };
	}

	public List<Vector3i> GetDroppedBackpackPositions() => droppedBackpackPositions;

	public bool IsSpectator;
	public bool IsAdmin;
	public int KilledZombies;
	public int KilledPlayers;
	public int Died;
	public int pingToServer;
	/// <summary>The players who asked this one into their party.</summary>
	public List<EntityPlayer> partyInvites = new List<EntityPlayer>();

	public enum TwitchActionsStates
	{
		Enabled
	}

	public bool TwitchEnabled;
	public TwitchActionsStates TwitchActionsEnabled = TwitchActionsStates.Enabled;
	public bool TwitchSafe;

	public bool IsInParty() => Party != null;


	public bool IsPartyLead() => Party != null && Party.Leader == this;

	public bool IsInPartyOfLocalPlayer => world?.GetPrimaryPlayer()?.Party?.MemberList.Contains(this) == true;

	/// <summary>The local player's allies (ACL) hold this player's id.</summary>
	public bool IsFriendOfLocalPlayer
	{
		get
		{
			PersistentPlayerData data = GameManager.Instance?.persistentPlayers.GetPlayerDataFromEntityID(entityId);
			return data != null && GameManager.Instance.persistentLocalPlayer.ACL.Contains(data.PrimaryId);
		}
	}
	public int LootStage;

	/// <summary>The highest loot stage in the player's party (the player's own when not in one).</summary>
	public float GetHighestPartyLootStage(float _containerMod, float _containerBonus)
	{
		int highest = LootStage;
		foreach (EntityPlayer member in Party?.MemberList ?? new List<EntityPlayer>())
		{
			highest = Mathf.Max(highest, member.LootStage);
		}
		return highest;
	}
	/// <summary>Where the player last spawned.</summary>
	public SpawnPosition lastSpawnPosition = SpawnPosition.Undef;
	/// <summary>The player's beds and bedrolls: where it may respawn.</summary>
	public readonly List<Vector3i> SpawnPoints = new List<Vector3i>();

	/// <summary>Every spawn point still has its bed (a block that is not air).</summary>
	public bool CheckSpawnPointStillThere() => SpawnPoints.TrueForAll(pos => !world.GetBlock(pos).isair);

	public void RemoveSpawnPoints(bool _showTooltip = true) => SpawnPoints.Clear();

	/// <summary>The entities the player owns (drones, turrets): by entity id.</summary>
	public readonly List<OwnedEntityData> ownedEntities = new List<OwnedEntityData>();

	public OwnedEntityData[] GetOwnedEntities() => ownedEntities.ToArray();

	public DataItem<bool> IsGodMode = new DataItem<bool>(false);
	/// <summary>When the player's game stage started counting (world time).</summary>
	public ulong gameStageBornAtWorldTime;

	/// <summary>The player's game stage, which the spawns follow: here its level, which the mod works out anew.</summary>
	public int gameStage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get => Progression.GetLevel();
	}

	/// <summary>The game stage without the quest's and biome's share.</summary>
	public int unModifiedGameStage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get => Progression.GetLevel();
	}

	/// <summary>The last time (timer ticks) each source of damage hit the player.</summary>
	public Dictionary<EnumDamageSource, ulong> damageSourceTimeouts = new Dictionary<EnumDamageSource, ulong>();
	/// <summary>The fraction of resisted damage not yet taken off a hit.</summary>
	public float accumulatedDamageResisted;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void Teleport(Vector3 _pos, float _dir = float.MinValue)
	{
		SetPosition(_pos);
		if (_dir != float.MinValue)
		{
			rotation.y = _dir;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		return damageEntityLocal(_damageSource, _strength, _criticalHit, _impulseScale).ModStrength;
	}

	/// <summary>Players of one party do not hurt each other.</summary>
	public bool FriendlyFireCheck(EntityAlive _other) => !(_other is EntityPlayer other && other != this && Party != null && Party.MemberList.Contains(other));


	/// <summary>The experience for killing the entity: its class's value.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void AddKillXP(EntityAlive killedEntity, float xpModifier = 1f)
	{
		Progression.AddLevelExp((int)(EntityClass.list[killedEntity.entityClass].ExperienceValue * xpModifier), "_xpFromKill", Progression.XPTypes.Kill);
	}
}
