/*
 * Opens the loot container of the NPC whose entity id is in the player's "CurrentNPC" cvar, but
 * only when ID is exactly "OpenInventory". Any other ID, a missing cvar or an entity that isn't an
 * EntityAliveV2 does nothing.
 */
using UnityEngine;

public class DialogActionExecuteCommandRebirth : DialogActionAddBuff
{
	public override BaseDialogAction.ActionTypes ActionType
	{
		get
		{
			return ActionTypes.AddBuff;
		}
	}
	public override void PerformAction(EntityPlayer player)
	{
		int num = -1;
		if (player.Buffs.HasCustomVar("CurrentNPC")) num = (int)player.Buffs.GetCustomVar("CurrentNPC", 0f);
		if (num == -1) return;
		EntityAliveV2 entityAliveV2 = GameManager.Instance.World.GetEntity(num) as EntityAliveV2;
		if (entityAliveV2 == null)
		{
			return;
		}
		LocalPlayerUI uIForPlayer = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
		string text = ID;
		string text2 = text;
		if (!(text2 == "OpenInventory"))
		{
			return;
		}
		if (entityAliveV2.lootContainer == null)
		{
			Log.Out("DialogActionExecuteCommandRebirth-PerformAction NO LOOT CONTAINER SET");
		}
		else
		{
			// A container with no loot list name gets "traderNPC" before it is opened.
			if (string.IsNullOrEmpty(entityAliveV2.lootContainer.lootListName)) entityAliveV2.lootContainer.lootListName = "traderNPC";
			RebirthUtilities.lootContainerOpened(entityAliveV2.lootContainer, uIForPlayer, player.entityId);
		}
	}
}
