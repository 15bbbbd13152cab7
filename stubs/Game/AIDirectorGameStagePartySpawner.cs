// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>Spawns the groups of a gamestage definition's stage for a party, one group after the other.</summary>
public class AIDirectorGameStagePartySpawner
{
	public GameStageDefinition def;
	public GameStageDefinition.Stage stage;
	public int partyLevel;
	public int groupIndex;
	public GameStageDefinition.SpawnGroup spawnGroup;
	public int spawnCount;
	public int numToSpawn;
	public double interval;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AIDirectorGameStagePartySpawner(GameStageDefinition _def, int _partyLevel)
	{
		def = _def;
		ResetPartyLevel(_partyLevel);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetPartyLevel(int _partyLevel)
	{
		partyLevel = _partyLevel;
		groupIndex = 0;
		spawnGroup = null;
		SetupGroup();
	}

	/// <summary>Once the group is spawned (or at the start), takes the next group of the party level's stage (none left: spawnGroup is null).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetupGroup()
	{
		stage = def.GetStage(partyLevel);
		if (spawnGroup != null && spawnCount < numToSpawn)
		{
			return;
		}
		spawnGroup = stage != null && groupIndex < stage.spawnGroups.Count ? stage.spawnGroups[groupIndex++] : null;
		spawnCount = 0;
		numToSpawn = spawnGroup?.spawnCount ?? 0;
		interval = spawnGroup?.interval ?? 0.0;
	}

	/// <summary>Moves to the next group once this one is spawned and its wait is over; true while a group is active.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool Tick(double _deltaTime)
	{
		if (spawnGroup != null && spawnCount >= numToSpawn)
		{
			interval -= _deltaTime;
			if (interval <= 0.0)
			{
				SetupGroup();
			}
		}
		return spawnGroup != null;
	}
}
