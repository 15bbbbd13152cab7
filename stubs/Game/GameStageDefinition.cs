// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>A spawn definition of gamestages.xml: its stages from low to high, each with the groups it spawns in turn.</summary>
public class GameStageDefinition
{
	public static readonly Dictionary<string, GameStageDefinition> List = new Dictionary<string, GameStageDefinition>();

	public string name;
	public List<Stage> stages = new List<Stage>();

	public GameStageDefinition(string _name)
	{
		name = _name;
	}

	/// <summary>The highest stage at or below the given gamestage (null below the first).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public Stage GetStage(int stage)
	{
		Stage found = null;
		foreach (Stage s in stages)
		{
			if (s.stageNum <= stage)
			{
				found = s;
			}
		}
		return found;
	}

	public class Stage
	{
		public int stageNum;
		public List<SpawnGroup> spawnGroups = new List<SpawnGroup>();
	}

	/// <summary>An entity group to spawn: up to spawnCount of it, then a wait of interval seconds.</summary>
	public class SpawnGroup
	{
		public string groupName;
		public int spawnCount;
		public double interval;
	}
}
