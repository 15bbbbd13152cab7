// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A prefab placed in the world, with the sleeper volumes made from its prefab.</summary>
public class PrefabInstance
{
	public string name;
	public Prefab prefab;
	public Vector3i boundingBoxPosition;
	public Vector3i boundingBoxSize;
	public List<SleeperVolume> sleeperVolumes = new List<SleeperVolume>();
	public QuestClass LastQuestClass;
	/// <summary>The tags of the quest that last refreshed the prefab (infested, bandit ...).</summary>
	public FastTags<TagGroup.Global> LastRefreshType;

	public bool Contains(int _x, int _z) => _x >= boundingBoxPosition.x && _x < boundingBoxPosition.x + boundingBoxSize.x && _z >= boundingBoxPosition.z && _z < boundingBoxPosition.z + boundingBoxSize.z;
}
