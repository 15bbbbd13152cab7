// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>The local player's backpack and toolbelt as the UI shows them.</summary>
public class XUiM_PlayerInventory
{
	public EntityPlayer player;
	public XUi xui;

	public XUiM_PlayerInventory(EntityPlayer _player)
	{
		player = _player;
	}

	public EntityPlayerLocal localPlayer => player as EntityPlayerLocal;

	public Bag Backpack => player.bag;

	public Inventory Toolbelt => player.inventory;

	/// <summary>How much of the traders' currency the player carries.</summary>
	public int CurrencyAmount => Backpack.GetItemCount(ItemClass.GetItem(TraderInfo.CurrencyItem)) + Toolbelt.GetItemCount(ItemClass.GetItem(TraderInfo.CurrencyItem));

	/// <summary>Puts the stack in the toolbelt, else the backpack; false when both are full.</summary>
	public bool AddItem(ItemStack _itemStack) => Toolbelt.AddItem(_itemStack) || Backpack.AddItem(_itemStack);

	/// <summary>Drops the stack in front of the player, owned by the player, and takes it off the collected list.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DropItem(ItemStack stack)
	{
		GameManager.Instance.ItemDropServer(stack, localPlayer.GetDropPosition(), Vector3.zero, localPlayer.entityId, 60f, false);
		xui.CollectedItemList?.RemoveItemStack(stack);
	}
}
