// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A container's tile entity: its item slots.</summary>
public class TileEntityLootContainer : TileEntity, ITileEntityLootable, IInventory
{
	public ItemStack[] items = ItemStack.CreateArray(0);
	/// <summary>A container a player placed, as opposed to world loot.</summary>
	public bool bPlayerStorage;
	/// <summary>The loot list (loot.xml) it is filled from.</summary>
	public string lootListName = "";
	/// <summary>A player has opened it.</summary>
	public bool bTouched { get; set; }
	public bool bWasTouched { get; set; }

	public TileEntityLootContainer(Chunk _chunk) : base(_chunk)
	{
	}

	public bool IsEmpty()
	{
		foreach (ItemStack stack in items)
		{
			if (stack != null && !stack.IsEmpty())
			{
				return false;
			}
		}
		return true;
	}

	public override TileEntityType GetTileEntityType() => TileEntityType.Loot;

	public void UpdateSlot(int _idx, ItemStack _item)
	{
		items[_idx] = _item;
	}

	/// <summary>Slots across and rows.</summary>
	public Vector2i containerSize;
	public ItemStack[] GetItems() => items;

	public bool HasItem(ItemValue _item) => ItemStack.CountIn(items, _item) > 0;

	/// <summary>Empties the first slot that holds the item.</summary>
	public void RemoveItem(ItemValue _item)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && !items[i].IsEmpty() && items[i].itemValue.type == _item.type)
			{
				items[i] = ItemStack.Empty.Clone();
				return;
			}
		}
	}

	public Vector2i GetContainerSize() => containerSize;

	/// <summary>Resizes the slots to x * y, keeping the items that still fit (with _clearItems, none).</summary>
	public void SetContainerSize(Vector2i _containerSize, bool _clearItems = true)
	{
		containerSize = _containerSize;
		ItemStack[] resized = ItemStack.CreateArray(_containerSize.x * _containerSize.y);
		if (!_clearItems)
		{
			System.Array.Copy(items, resized, System.Math.Min(items.Length, resized.Length));
		}
		items = resized;
	}
}
