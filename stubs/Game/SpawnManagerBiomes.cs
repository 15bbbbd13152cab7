// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>Spawns the biomes' wandering creatures around the players, from each biome's spawn groups.</summary>
public class SpawnManagerBiomes
{
	public World world;
	public int lastClassId = -1;

	public SpawnManagerBiomes(World _world)
	{
		world = _world;
	}

	/// <summary>Spawns one of the group near the position.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(string _spawnGroup, UnityEngine.Vector3 _position)
	{
		SpawnUpdate(_spawnGroup, _position);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SpawnUpdate(string _spawnGroup, UnityEngine.Vector3 _position)
	{
		int classId = GetSpawnClass(_spawnGroup);
		if (classId > 0)
		{
			world.SpawnEntityInWorld(EntityFactory.CreateEntity(classId, _position));
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetSpawnClass(string _spawnGroup) => EntityGroups.GetRandomFromGroup(_spawnGroup, ref lastClassId);
}
