// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's toolbelt: its slots.</summary>
public class Inventory
{
	public ItemStack[] items = new ItemStack[10];

	public int GetItemCount(ItemValue _itemValue, bool _bConsiderTexture = false, int _seed = -1, int _meta = -1, bool _ignoreModdedItems = true) => ItemStack.CountIn(items, _itemValue);

	public int DecItem(ItemValue _itemValue, int _count, bool _ignoreModdedItems = false, IList<ItemStack> _removedItems = null) => ItemStack.DecIn(items, _itemValue, _count);

	public bool AddItem(ItemStack _itemStack) => ItemStack.AddTo(items, _itemStack);

	public void Clear() => System.Array.Clear(items, 0, items.Length);
}
