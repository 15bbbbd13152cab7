// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>A room of a POI whose sleepers spawn when a player touches it.</summary>
public class SleeperVolume
{
	/// <summary>Spawn count scale per POI difficulty tier.</summary>
	public static float[] difficultyTierScale = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };

	public Vector3 Center;
	public int numSpawned;
	public bool wasCleared;
	public bool isSpawned;
	public short spawnCountMin;
	public short spawnCountMax;
	public List<SpawnPoint> spawnPointList = new List<SpawnPoint>();
	/// <summary>The entity group the sleepers come from.</summary>
	public string groupName = "";
	/// <summary>When the volume may spawn anew (world time); never until a time is set.</summary>
	public ulong respawnTime = ulong.MaxValue;
	public bool isSpawning;
	public int gameStage;
	public int spawnDelay;
	/// <summary>The spawn points still free, by index, and the respawns to come, by spawn point.</summary>
	public List<int> spawnsAvailable = new List<int>();
	public List<int> respawnList;
	public List<int> groupCountList = new List<int>();
	/// <summary>The spawn counts asked for: (group, least, most).</summary>
	public readonly List<(string group, float min, float max)> SpawnCounts = new List<(string, float, float)>();
	/// <summary>The script the volume runs when woken; null for none.</summary>
	public MinScript minScript;
	/// <summary>The volume's box in the world, from BoxMin up to (not including) BoxMax.</summary>
	public Vector3i BoxMin;
	public Vector3i BoxMax;
	/// <summary>The low three bits hold the volume's ETriggerType.</summary>
	public int flags;
	public ETriggerType triggerState;
	public bool hasPassives;
	public short groupId;
	public PrefabInstance prefabInstance;
	/// <summary>The trigger volumes that wake this one, by index; empty when it wakes by being touched.</summary>
	public List<byte> TriggeredByIndices = new List<byte>();
	/// <summary>The sleepers to come back, by spawn point.</summary>
	public Dictionary<int, RespawnData> respawnMap = new Dictionary<int, RespawnData>();
	/// <summary>The player whose touch the next update handles.</summary>
	public EntityPlayer playerTouchedToUpdate;
	/// <summary>The boxes of the trigger volumes that wake this one.</summary>
	public List<Bounds> triggerBounds = new List<Bounds>();
	/// <summary>Every touch of the volume's group, in order: (player, a touch of the box itself?).</summary>
	public readonly List<(EntityPlayer player, bool byBox)> Touches = new List<(EntityPlayer, bool)>();

	/// <summary>A player in the box touches the volume's group.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CheckTouching(World _world, EntityPlayer _player)
	{
		Vector3 position = _player.position;
		if (!_player.IsSpectator && position.x >= BoxMin.x && position.x < BoxMax.x && position.y >= BoxMin.y && position.y < BoxMax.y && position.z >= BoxMin.z && position.z < BoxMax.z)
		{
			TouchGroup(_world, _player, true);
		}
	}

	/// <summary>The volume (and its group) is touched: its next update spawns for the player.</summary>
	public void TouchGroup(World _world, EntityPlayer _player, bool _byBox)
	{
		Touches.Add((_player, _byBox));
		playerTouchedToUpdate = _player;
	}

	/// <summary>Whether the point is in one of the trigger volumes that wake this one.</summary>
	public bool CheckTrigger(World _world, Vector3 _position) => triggerBounds.Exists(bounds => bounds.Contains(_position));

	public void AddSpawnCount(string _groupName, float _min, float _max) => SpawnCounts.Add((_groupName, _min, _max));

	/// <summary>The game stage the volume spawns for: the touching player's.</summary>
	public int GetGameStageAround(EntityPlayer _player) => _player.gameStage;

	/// <summary>Makes the volume new: nothing spawned, nothing cleared, nothing to come back.</summary>
	public void Reset()
	{
		isSpawned = false;
		wasCleared = false;
		numSpawned = 0;
		respawnMap.Clear();
	}

	/// <summary>The class of the sleeper spawned last (-1: none yet).</summary>
	public int lastClassId = -1;

	/// <summary>Spawns the volume's sleepers, one on each free spawn point, then stops spawning.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSpawn(World _world)
	{
		while (isSpawning && spawnsAvailable.Count > 0)
		{
			SpawnNext(_world);
		}
		isSpawning = false;
	}

	/// <summary>Spawns a sleeper on the first free spawn point.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SpawnNext(World _world)
	{
		Spawn(_world, spawnsAvailable[0]);
		spawnsAvailable.RemoveAt(0);
	}

	/// <summary>Spawns a sleeper of the volume's group at the spawn point.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Spawn(World _world, int _spawnIndex)
	{
		int classId = GetSpawnClass();
		if (classId > 0)
		{
			_world.SpawnEntityInWorld(EntityFactory.CreateEntity(classId, spawnPointList[_spawnIndex].pos.ToVector3()));
			numSpawned++;
		}
	}

	/// <summary>The class of the next sleeper, drawn from the volume's group.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetSpawnClass() => EntityGroups.GetRandomFromGroup(groupName, ref lastClassId);

	/// <summary>A player came in: the volume spawns its sleepers (here it only marks itself spawned).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdatePlayerTouched(World _world, EntityPlayer _playerTouched)
	{
		isSpawned = true;
	}

	public enum ETriggerType
	{
		Active,
		Passive,
		Trigger,
		Attack
	}

	/// <summary>A sleeper block of the volume: where a sleeper lies.</summary>
	public struct SpawnPoint
	{
		public Vector3i pos;
		public int blockID;

		public BlockSleeper GetBlock() => Block.list[blockID] as BlockSleeper;
	}

	public struct RespawnData
	{
		public string className;
		public int spawnPointIndex;
	}
}
