// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

public class EntityPlayer : EntityAlive
{
	public ChunkManager.ChunkObserver ChunkObserver;
	public QuestJournal QuestJournal;
	public Party Party;
	public CompanionGroup Companions = new CompanionGroup();
	public int gameStage;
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
		Enabled,
		Disabled,
		TempDisabled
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

	/// <summary>The highest loot stage of the player's party near the position; the player's own here.</summary>
	public float GetHighestPartyLootStage(float _containerMod, float _containerBonus) => LootStage;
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
}
