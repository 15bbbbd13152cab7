/*
 * Passes when the backpack and toolbelt together hold at least Value of the item named by ID. An
 * empty Value is set to "1", and an unknown item fails.
 */
using UnityEngine;

public class DialogRequirementPlayerHasItemRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int num = 0;
		if (string.IsNullOrEmpty(Value)) Value = "1";
		float.TryParse(Value, out float num2);
		LocalPlayerUI uIForPlayer = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
		XUiM_PlayerInventory playerInventory = uIForPlayer.xui.PlayerInventory;
		ItemValue item = ItemClass.GetItem(ID);
		if (item != null)
		{
			num = playerInventory.Backpack.GetItemCount(item);
			num += playerInventory.Toolbelt.GetItemCount(item);
			if (num2 <= (float)num) return true;
		}
		return false;
	}
}
