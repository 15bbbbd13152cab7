// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>A room of a POI whose sleepers spawn when a player touches it.</summary>
public class SleeperVolume
{
	/// <summary>Spawn count scale per POI difficulty tier.</summary>
	public static float[] difficultyTierScale = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };

	public PrefabInstance prefabInstance;
	public Vector3 Center;
	public int numSpawned;
	public bool wasCleared;
	public bool isSpawned;
	public bool isSpawning;
	public ulong respawnTime;
	public short spawnCountMin;
	public short spawnCountMax;
	public List<Vector3i> spawnPointList = new List<Vector3i>();
	public int gameStage;
	/// <summary>The players whose touch woke this volume.</summary>
	public readonly List<EntityPlayer> playersTouched = new List<EntityPlayer>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdatePlayerTouched(World _world, EntityPlayer _playerTouched)
	{
		if (isSpawned)
		{
			return;
		}
		playersTouched.Add(_playerTouched);
		isSpawned = true;
	}

	public void Reset()
	{
		isSpawned = false;
		wasCleared = false;
		numSpawned = 0;
	}
}
