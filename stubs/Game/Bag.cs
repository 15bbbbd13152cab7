// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's or vehicle's backpack: its slots.</summary>
public class Bag
{
	public ItemStack[] items = new ItemStack[45];

	public int GetItemCount(ItemValue _itemValue, int _seed = -1, int _meta = -1, bool _countModdedItems = true) => ItemStack.CountIn(items, _itemValue);

	public int DecItem(ItemValue _itemValue, int _count, bool _ignoreModdedItems = false, IList<ItemStack> _removedItems = null) => ItemStack.DecIn(items, _itemValue, _count);

	public bool AddItem(ItemStack _itemStack) => ItemStack.AddTo(items, _itemStack);

	public ItemStack[] GetSlots() => items;

	public void SetSlots(ItemStack[] _slots)
	{
		items = _slots;
	}

	public void SetSlot(int _idx, ItemStack _stack, bool _notifyChanged = true)
	{
		items[_idx] = _stack;
	}

	public void Clear() => System.Array.Clear(items, 0, items.Length);
}
