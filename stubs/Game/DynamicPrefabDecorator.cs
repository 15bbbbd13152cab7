// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The prefabs placed in the world.</summary>
public class DynamicPrefabDecorator
{
	public readonly List<PrefabInstance> allPrefabs = new List<PrefabInstance>();

	public List<PrefabInstance> GetDynamicPrefabs() => allPrefabs;
}
