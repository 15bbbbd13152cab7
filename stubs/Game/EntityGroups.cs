// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>One entry of an entity group: a class and the chance it is picked.</summary>
public struct SEntityClassAndProb
{
	public int entityClassId;
	public float prob;
}

/// <summary>The entity groups of entitygroups.xml by name; spawners pick classes from them.</summary>
public class EntityGroups
{
	public static Dictionary<string, List<SEntityClassAndProb>> list = new Dictionary<string, List<SEntityClassAndProb>>();

	/// <summary>A group of enemies: any of its classes is an enemy.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsEnemyGroup(string _sEntityGroupName)
	{
		return list[_sEntityGroupName].Exists(entry => EntityClass.list[entry.entityClassId].bIsEnemyEntity);
	}

	/// <summary>A class of the named group, drawn by the entries' chances with the random given (the world's when none).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetRandomFromGroup(string _sEntityGroupName, ref int lastClassId, GameRandom random = null)
	{
		lastClassId = GetRandomFromGroupList(list[_sEntityGroupName], random ?? GameManager.Instance.World.GetGameRandom());
		return lastClassId;
	}

	/// <summary>A class of the group, drawn by the entries' chances (0: none).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetRandomFromGroupList(List<SEntityClassAndProb> grpList, GameRandom random)
	{
		float roll = random.RandomFloat;
		float sum = 0f;
		foreach (SEntityClassAndProb entry in grpList)
		{
			sum += entry.prob;
			if (roll <= sum)
			{
				return entry.entityClassId;
			}
		}
		return 0;
	}
}
