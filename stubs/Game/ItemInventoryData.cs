// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The state of the item in one toolbelt slot: what it looks at and its actions' state.</summary>
public class ItemInventoryData
{
	public WorldRayHitInfo hitInfo;
	public ItemValue itemValue;
	public int slotIdx;
	public List<ItemActionData> actionData = new List<ItemActionData>();
}
