// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A player's toolbelt: its slots.</summary>
public class Inventory
{
	public ItemStack[] items = new ItemStack[10];

	public int GetItemCount(ItemValue _itemValue) => ItemStack.CountIn(items, _itemValue);

	public bool AddItem(ItemStack _itemStack) => ItemStack.AddTo(items, _itemStack);

	public void Clear() => System.Array.Clear(items, 0, items.Length);
}
