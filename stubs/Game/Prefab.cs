// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A prefab (POI) as loaded from its file: name, tags, tier and its sleeper volumes.</summary>
public class Prefab
{
	public string PrefabName;
	public FastTags<TagGroup.Poi> Tags;
	public FastTags<TagGroup.Poi> ThemeTags;
	public byte DifficultyTier;
	public List<PrefabSleeperVolume> SleeperVolumes = new List<PrefabSleeperVolume>();
	/// <summary>The entities placed in the prefab (only counted here).</summary>
	public List<object> entities = new List<object>();
	/// <summary>The prefab's block statistics (only logged here).</summary>
	public object statistics = "";

	public class PrefabSleeperVolume
	{
	}
}
