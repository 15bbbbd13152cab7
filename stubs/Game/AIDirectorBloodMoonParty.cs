// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The blood moon horde sent at a party of players: its zombies come from the horde group of the party's gamestage.</summary>
public class AIDirectorBloodMoonParty
{
	public World world;
	public int lastClassId = -1;

	public AIDirectorBloodMoonParty(World _world)
	{
		world = _world;
	}

	/// <summary>Spawns a zombie of the group at the position.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(string _groupName, UnityEngine.Vector3 _position)
	{
		SpawnZombie(_groupName, _position);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SpawnZombie(string _groupName, UnityEngine.Vector3 _position)
	{
		int classId = GetSpawnClass(_groupName);
		if (classId > 0)
		{
			world.SpawnEntityInWorld(EntityFactory.CreateEntity(classId, _position));
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetSpawnClass(string _groupName) => EntityGroups.GetRandomFromGroup(_groupName, ref lastClassId);
}
