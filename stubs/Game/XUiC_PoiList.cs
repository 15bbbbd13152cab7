// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Runtime.CompilerServices;

/// <summary>The list of points of interest (the prefabs placed in the world), with their tier range and filters.</summary>
public class XUiC_PoiList : XUiC_List<XUiC_PoiList.PoiListEntry>
{
	public class PoiListEntry : IComparable<PoiListEntry>
	{
		public PrefabInstance prefabInstance;

		public PoiListEntry(PrefabInstance _prefabInstance)
		{
			prefabInstance = _prefabInstance;
		}

		public int CompareTo(PoiListEntry _other) => string.CompareOrdinal(prefabInstance.prefab.PrefabName, _other.prefabInstance.prefab.PrefabName);
	}

	public int MinTier = int.MaxValue;
	public int MaxTier = int.MinValue;
	public bool openedBefore;
	public bool filterSmallPois;
	public int filterTier = -1;

	/// <summary>Lists every placed prefab, by name.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void RebuildList(bool _resetFilter = false)
	{
		allEntries.Clear();
		foreach (PrefabInstance prefabInstance in GameManager.Instance.GetDynamicPrefabDecorator().GetDynamicPrefabs())
		{
			allEntries.Add(new PoiListEntry(prefabInstance));
		}
		allEntries.Sort();
		RefreshView(_resetFilter);
	}
}
