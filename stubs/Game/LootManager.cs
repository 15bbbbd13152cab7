// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Fills containers with loot when they are first opened.</summary>
public class LootManager
{
	/// <summary>Every container opened, with who opened it.</summary>
	public readonly List<(ITileEntityLootable container, int entityId)> Opened = new List<(ITileEntityLootable, int)>();

	public void LootContainerOpened(ITileEntityLootable _tileEntity, int _entityIdThatOpenedIt, FastTags<TagGroup.Global> _containerTags)
	{
		Opened.Add((_tileEntity, _entityIdThatOpenedIt));
		_tileEntity.bTouched = true;
	}
}
