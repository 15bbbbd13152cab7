// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Sends wandering hordes at the living players the AI director follows, and keeps when the next one is due.</summary>
public class AIDirectorWanderingHordeComponent
{
	public AIDirector Director;
	public List<AIWanderingHordeSpawner> spawners = new List<AIWanderingHordeSpawner>();
	public Dictionary<AIWanderingHordeSpawner.SpawnType, ulong> nextTimes = new Dictionary<AIWanderingHordeSpawner.SpawnType, ulong>();

	public AIDirectorWanderingHordeComponent(AIDirector _director)
	{
		Director = _director;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StartSpawning(AIWanderingHordeSpawner.SpawnType _spawnType)
	{
		CleanupType(_spawnType);
		var targets = new List<AIDirectorPlayerState>();
		uint hoursToWait = FindTargets(out Vector3 startPos, out Vector3 endPos, out Vector3 direction, targets);
		if (hoursToWait != 0U)
		{
			SetNextTime(_spawnType, Director.World.worldTime + 1000UL * hoursToWait);
			return;
		}
		ChooseNextTime(_spawnType);
		spawners.Add(new AIWanderingHordeSpawner(Director, _spawnType, null, targets, Director.World.worldTime + 12000UL, startPos, endPos, direction));
	}

	public void CleanupType(AIWanderingHordeSpawner.SpawnType _spawnType) => spawners.RemoveAll(spawner => spawner.spawnType == _spawnType);

	public void SetNextTime(AIWanderingHordeSpawner.SpawnType _spawnType, ulong _time) => nextTimes[_spawnType] = _time;

	/// <summary>The next horde of a type is due a day (24000 world time) later.</summary>
	public void ChooseNextTime(AIWanderingHordeSpawner.SpawnType _spawnType) => SetNextTime(_spawnType, Director.World.worldTime + 24000UL);

	/// <summary>Takes the living players as targets; the horde crosses the first one's position from 80 blocks west to 80 east. No target: wait an hour.</summary>
	public uint FindTargets(out Vector3 _startPos, out Vector3 _endPos, out Vector3 _travelDir, List<AIDirectorPlayerState> _targets)
	{
		foreach (AIDirectorPlayerState state in Director.GetComponent<AIDirectorPlayerManagementComponent>().trackedPlayers.list)
		{
			if (!state.Dead)
			{
				_targets.Add(state);
			}
		}
		_travelDir = Vector3.right;
		Vector3 center = _targets.Count > 0 ? _targets[0].Player.position : Vector3.zero;
		_startPos = center - _travelDir * 80f;
		_endPos = center + _travelDir * 80f;
		return _targets.Count > 0 ? 0U : 1U;
	}
}
