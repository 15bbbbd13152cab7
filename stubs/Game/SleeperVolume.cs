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
	public List<Vector3i> spawnPointList = new List<Vector3i>();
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

	public struct RespawnData
	{
		public string className;
		public int spawnPointIndex;
	}
}
