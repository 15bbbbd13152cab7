// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A stack of items of one kind: the item and how many.</summary>
public class ItemStack
{
	public static readonly ItemStack Empty = new ItemStack(ItemValue.None, 0);

	public ItemValue itemValue;
	public int count;

	public ItemStack()
	{
		itemValue = ItemValue.None.Clone();
	}

	public ItemStack(ItemValue _itemValue, int _count)
	{
		itemValue = _itemValue;
		count = _count;
	}

	public bool IsEmpty() => count < 1 || itemValue.IsEmpty();

	public ItemStack Clone() => new ItemStack(itemValue.Clone(), count);
}
