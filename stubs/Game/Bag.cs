// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's or vehicle's backpack: its slots.</summary>
public class Bag : IInventory
{
	public ItemStack[] items = ItemStack.CreateArray(45);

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

	public bool HasItem(ItemValue _itemValue) => GetItemCount(_itemValue) > 0;

	/// <summary>Puts as much of the stack as fits onto the bag's stacks of the same item, from the
	/// slot on; the stack keeps the rest. Returns (all of it went, any of it went).</summary>
	public (bool allMoved, bool anyMoved) TryStackItem(int _startIndex, ItemStack _itemStack)
	{
		int before = _itemStack.count;
		for (int i = _startIndex; i < items.Length && _itemStack.count > 0; i++)
		{
			ItemStack slot = items[i];
			if (slot != null && !slot.IsEmpty() && slot.itemValue.type == _itemStack.itemValue.type)
			{
				int room = _itemStack.itemValue.ItemClass.Stacknumber.Value - slot.count;
				int move = System.Math.Min(room, _itemStack.count);
				if (move > 0)
				{
					slot.count += move;
					_itemStack.count -= move;
				}
			}
		}
		return (_itemStack.count == 0, _itemStack.count < before);
	}

	/// <summary>Tells the bag's views that its slots changed.</summary>
	public void OnUpdate()
	{
	}

	public bool CanTakeItem(ItemStack _itemStack) => ItemStack.HasRoomIn(items);
}
