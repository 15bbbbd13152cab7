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

	/// <summary>A player came in: the volume spawns its sleepers (here it only marks itself spawned).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdatePlayerTouched(World _world, EntityPlayer _playerTouched)
	{
		isSpawned = true;
	}
}
