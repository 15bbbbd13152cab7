// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint
{
	public SpawnPosition spawnPosition;

	public SpawnPoint(SpawnPosition _spawnPosition)
	{
		spawnPosition = _spawnPosition;
	}
}

/// <summary>The world's spawn points.</summary>
public class SpawnPointList : List<SpawnPoint>
{
	/// <summary>One of the spawn points, chosen by the world's random; Undef when there are none.</summary>
	public SpawnPosition GetRandomSpawnPosition(World _world, Vector3? _refPosition = null, int _minDistance = 0, int _maxDistance = 0)
	{
		return Count == 0 ? SpawnPosition.Undef : this[_world.GetGameRandom().RandomRange(Count)].spawnPosition;
	}
}
