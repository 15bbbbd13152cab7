// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static bool IsDedicatedServer;
	public static int frameCount => Time.frameCount;
	/// <summary>Every tooltip shown, in order.</summary>
	public static readonly List<(EntityPlayerLocal player, string text)> TooltipsShown = new List<(EntityPlayerLocal, string)>();

	public World World;
	/// <summary>Set when the local player may spawn; spawnRequested when a client asked the server for it.</summary>
	public bool canSpawnPlayer;
	public bool spawnRequested;
	public DynamicPrefabDecorator prefabDecorator = new DynamicPrefabDecorator();
	/// <summary>The chunk observers that keep parts of the world loaded.</summary>
	public readonly List<ChunkManager.ChunkObserver> chunkObservers = new List<ChunkManager.ChunkObserver>();
	public bool editMode;
	public bool gamePaused;
	/// <summary>The game's own menu music.</summary>
	public AudioClip BackgroundMusicClip;
	/// <summary>What was asked to sound or explode, in order, for a run to show.</summary>
	public readonly List<(Vector3 position, string sound)> SoundsPlayed = new List<(Vector3, string)>();
	public readonly List<(Vector3 position, ExplosionData data, int entityId)> Explosions = new List<(Vector3, ExplosionData, int)>();

	public GameManager()
	{
		World = new World { gameManager = this };
	}

	public void RequestToSpawn() => spawnRequested = true;

	public DynamicPrefabDecorator GetDynamicPrefabDecorator() => prefabDecorator;

	public ChunkManager.ChunkObserver AddChunkObserver(Vector3 _initialPosition, bool _bBuildVisualMeshAround, int _viewDim, int _entityIdToSendChunksTo)
	{
		var observer = new ChunkManager.ChunkObserver { position = _initialPosition, viewDim = _viewDim };
		chunkObservers.Add(observer);
		return observer;
	}

	public void RemoveChunkObserver(ChunkManager.ChunkObserver _observer) => chunkObservers.Remove(_observer);

	/// <summary>Every item stack dropped into the world (and still lying there), with where it was dropped.</summary>
	public List<(ItemStack stack, Vector3 position)> ItemsDropped => World.Entities.list.OfType<EntityItem>().Select(e => (e.itemStack, e.position)).ToList();
	/// <summary>The particle effects standing on blocks, by block position.</summary>
	public readonly Dictionary<Vector3i, ParticleEffect> blockParticleEffects = new Dictionary<Vector3i, ParticleEffect>();

	/// <summary>Every particle effect spawned for all to see, with the entity that caused it.</summary>
	public readonly List<(ParticleEffect effect, int entityId)> ParticleEffectsSpawned = new List<(ParticleEffect, int)>();

	public void SpawnParticleEffectServer(ParticleEffect _pe, int _entityId) => ParticleEffectsSpawned.Add((_pe, _entityId));

	public void SpawnBlockParticleEffect(Vector3i _blockPos, ParticleEffect _pe) => blockParticleEffects[_blockPos] = _pe;

	public bool HasBlockParticleEffect(Vector3i _blockPos) => blockParticleEffects.ContainsKey(_blockPos);

	public void RemoveBlockParticleEffect(Vector3i _blockPos) => blockParticleEffects.Remove(_blockPos);

	/// <summary>Spawns the stack as an item lying in the world, owned by the entity with _entityId (-1: nobody).</summary>
	public void ItemDropServer(ItemStack _itemStack, Vector3 _dropPos, Vector3 _randomPosAdd, int _entityId = -1, float _lifetime = 60f, bool _bDropPosIsRelativeToHead = false)
	{
		int id = 1;
		while (World.GetEntity(id) != null)
		{
			id++;
		}
		World.SpawnEntityInWorld(new EntityItem { entityId = id, position = _dropPos + _randomPosAdd, itemStack = _itemStack.Clone(), OwnerId = _entityId, lifetime = _lifetime });
	}

	public static void ShowTooltip(EntityPlayerLocal _player, string _text, string _alternateText = "", string _sound = "", ToolTipEvent _handler = null, bool _forceTooltip = false)
	{
		TooltipsShown.Add((_player, _text));
	}

	public bool IsEditMode() => editMode;

	/// <summary>The saved data of the player on this machine.</summary>
	public PersistentPlayerData persistentLocalPlayer = new PersistentPlayerData();

	public PersistentPlayerData GetPersistentLocalPlayer() => persistentLocalPlayer;

	public bool IsPaused() => gamePaused;

	public void PlaySoundAtPositionServer(Vector3 _pos, string _audioClipName, AudioRolloffMode _mode, int _distance)
	{
		SoundsPlayed.Add((_pos, _audioClipName));
	}

	public void ExplosionServer(int _clrIdx, Vector3 _worldPos, Vector3i _blockPos, Quaternion _rotation, ExplosionData _explosionData, int _entityId, float _delay, bool _bRemoveBlockAtExplPosition, ItemValue _itemValueExplosionSource = null)
	{
		Explosions.Add((_worldPos, _explosionData, _entityId));
		if (_bRemoveBlockAtExplPosition)
		{
			World.SetBlockRPC(_blockPos, BlockValue.Air);
		}
	}

	public LootManager lootManager = new LootManager();
	public PersistentPlayerList persistentPlayers = new PersistentPlayerList();

	public PersistentPlayerList GetPersistentPlayerList() => persistentPlayers;
	public static bool bRecordNextSession;
	public static bool bPlayRecordedSession;
	/// <summary>Set while a video plays full screen.</summary>
	public static bool videoPlaying;
	public SpawnPointList spawnPointList = new SpawnPointList();
	/// <summary>Every player spawn announced, in order: (reason, position, entity id).</summary>
	public readonly List<(RespawnType reason, Vector3i position, int entityId)> PlayersSpawned = new List<(RespawnType, Vector3i, int)>();

	public static bool IsVideoPlaying() => videoPlaying;

	public SpawnPointList GetSpawnPointList() => spawnPointList;

	public void PlayerSpawnedInWorld(object _cInfo, RespawnType _respawnReason, Vector3i _pos, int _entityId)
	{
		PlayersSpawned.Add((_respawnReason, _pos, _entityId));
	}

	public void ClearTooltips(NGUIWindowManager _nguiWindowManager)
	{
	}

	public static bool bVolumeBlocksEditing;
	public GameStateManager gameStateManager = new GameStateManager();
	BlockTool blockTool = new BlockTool();

	public BlockTool GetActiveBlockTool() => blockTool;

	/// <summary>The player picks up the entity (an item lying around, a turret): it goes to the player's toolbelt or backpack and leaves the world.</summary>
	public void CollectEntityServer(int _entityId, int _playerId)
	{
		EntityPlayer player = World.GetEntity(_playerId) as EntityPlayer;
		ItemStack stack = World.GetEntity(_entityId) is EntityItem item ? item.itemStack : World.GetEntity(_entityId) is EntityTurret turret ? new ItemStack(turret.OriginalItemValue, 1) : null;
		if (player != null && stack != null && (player.inventory.AddItem(stack) || player.bag.AddItem(stack)))
		{
			World.RemoveEntity(_entityId, EnumRemoveEntityReason.Despawned);
		}
	}

	/// <summary>The kills the server shared with the killer's party: (killed entity, killer).</summary>
	public readonly List<(int killedEntityId, int killerEntityId)> SharedKills = new List<(int, int)>();

	public void SharedKillServer(int _entityIdKilled, int _entityIdThatKilled, float _xpModifier = 1f) => SharedKills.Add((_entityIdKilled, _entityIdThatKilled));
}
