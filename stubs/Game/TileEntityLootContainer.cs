// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A container's tile entity: its item slots.</summary>
public class TileEntityLootContainer : TileEntity
{
	public ItemStack[] items = ItemStack.CreateArray(0);
	/// <summary>A container a player placed, as opposed to world loot.</summary>
	public bool bPlayerStorage;
	/// <summary>A player has opened it.</summary>
	public bool bTouched;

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

	public void UpdateSlot(int _idx, ItemStack _item)
	{
		items[_idx] = _item;
	}
}
