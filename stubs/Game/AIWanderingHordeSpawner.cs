// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// A wandering horde on its way: it spawns at the start position from the "WanderingHorde"
/// gamestage definition at its targets' highest gamestage, heads for its pit stop, wanders there,
/// then goes on to its end stop.
/// </summary>
public class AIWanderingHordeSpawner
{
	public AIDirector director;
	public SpawnType spawnType;
	public Vector3 startPos;
	public Vector3 endPos;
	public int lastClassId = -1;
	public AIDirectorGameStagePartySpawner spawner;
	public List<ZombieCommand> commandList = new List<ZombieCommand>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AIWanderingHordeSpawner(AIDirector _director, SpawnType _spawnType, HordeArrivedDelegate _arrivedCallback, List<AIDirectorPlayerState> _targets, ulong _endTime, Vector3 _startPos, Vector3 _endPos, Vector3 _direction)
	{
		director = _director;
		spawnType = _spawnType;
		startPos = _startPos;
		endPos = _endPos;
		int partyLevel = 0;
		foreach (AIDirectorPlayerState target in _targets)
		{
			partyLevel = Mathf.Max(partyLevel, target.Player.gameStage);
		}
		if (GameStageDefinition.List.TryGetValue("WanderingHorde", out GameStageDefinition def))
		{
			spawner = new AIDirectorGameStagePartySpawner(def, partyLevel);
		}
	}

	/// <summary>Spawns the next zombie of the horde's spawn group at its start position, while a group is active.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(World _world, float _deltaTime)
	{
		UpdateSpawn(_world, _deltaTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSpawn(World _world, float _deltaTime)
	{
		if (spawner == null || !spawner.Tick(_deltaTime) || spawner.spawnCount >= spawner.numToSpawn)
		{
			return;
		}
		int classId = GetSpawnClass(spawner.spawnGroup.groupName);
		if (classId > 0)
		{
			_world.SpawnEntityInWorld(EntityFactory.CreateEntity(classId, startPos));
			spawner.spawnCount++;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetSpawnClass(string _groupName) => EntityGroups.GetRandomFromGroup(_groupName, ref lastClassId);

	public static Vector3 RandomPos(AIDirector _director, Vector3 _pos, float _radius)
	{
		return new Vector3(_pos.x + _director.random.RandomRange(-_radius, _radius), _pos.y, _pos.z + _director.random.RandomRange(-_radius, _radius));
	}

	/// <summary>Lets the horde's dead go; the living keep their commands.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateHorde(float dt)
	{
		commandList.RemoveAll(command => command.Enemy.IsDead());
	}

	public enum SpawnType
	{
		Horde
	}

	public enum ECommand
	{
		ToPitStop,
		Wander,
		ToEndStop
	}

	public delegate void HordeArrivedDelegate();

	/// <summary>What one zombie of the horde is doing.</summary>
	public class ZombieCommand
	{
		public EntityEnemy Enemy;
		public ECommand Command;
		public Vector3 TargetPos;
		public float WanderTime;
	}
}
