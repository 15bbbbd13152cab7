// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The local player's backpack and toolbelt as the UI shows them.</summary>
public class XUiM_PlayerInventory
{
	public EntityPlayer player;
	public XUi xui;

	public XUiM_PlayerInventory(EntityPlayer _player)
	{
		player = _player;
	}

	public Bag Backpack => player.bag;

	public Inventory Toolbelt => player.inventory;

	/// <summary>Puts the stack in the toolbelt, else the backpack; false when both are full.</summary>
	public bool AddItem(ItemStack _itemStack) => Toolbelt.AddItem(_itemStack) || Backpack.AddItem(_itemStack);
}
