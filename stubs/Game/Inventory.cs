// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's toolbelt: its slots, the one held, and the state of each slot's item actions.</summary>
public class Inventory
{
	public ItemStack[] items = new ItemStack[10];
	public int holdingItemIdx;
	readonly System.Collections.Generic.Dictionary<(int, int), ItemActionData> actionData = new System.Collections.Generic.Dictionary<(int, int), ItemActionData>();

	public ItemValue holdingItemItemValue => items[holdingItemIdx]?.itemValue ?? ItemValue.None;

	/// <summary>The state of the item action (0 primary, 1 secondary) of the item in the slot.</summary>
	public ItemActionData GetItemActionDataInSlot(int _slotIdx, int _actionIdx)
	{
		if (!actionData.TryGetValue((_slotIdx, _actionIdx), out ItemActionData data))
		{
			data = new ItemActionData { indexInEntityOfAction = _actionIdx };
			actionData[(_slotIdx, _actionIdx)] = data;
		}
		return data;
	}

	public int GetItemCount(ItemValue _itemValue, bool _bConsiderTexture = false, int _seed = -1, int _meta = -1, bool _ignoreModdedItems = true) => ItemStack.CountIn(items, _itemValue);

	public int DecItem(ItemValue _itemValue, int _count, bool _ignoreModdedItems = false, IList<ItemStack> _removedItems = null) => ItemStack.DecIn(items, _itemValue, _count);

	public bool AddItem(ItemStack _itemStack) => ItemStack.AddTo(items, _itemStack);

	public void SetItem(int _idx, ItemStack _itemStack) => items[_idx] = _itemStack;

	public void Clear() => System.Array.Clear(items, 0, items.Length);

	/// <summary>What the hand holds when its slot is empty.</summary>
	public ItemClass bareHandItem = new ItemClass { Name = "meleeHandPlayer" };

	/// <summary>The item class in the held slot, or the bare hand.</summary>
	public ItemClass holdingItem
	{
		get
		{
			ItemStack stack = items[holdingItemIdx];
			return stack == null || stack.IsEmpty() || stack.itemValue.ItemClass == null ? bareHandItem : stack.itemValue.ItemClass;
		}
	}
	/// <summary>How many times the held item was set up again.</summary>
	public int holdingItemUpdates;

	public void ForceHoldingItemUpdate() => holdingItemUpdates++;
}
