/*
 * Adds the buff named by ID to the dialog's respondent NPC when Value is "self" in any case,
 * logging it; any other Value adds it to the player.
 */
using UnityEngine;

public class DialogActionAddBuffRebirth : BaseDialogAction
{
	public override void PerformAction(EntityPlayer player)
	{
		LocalPlayerUI uI = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
		bool flag = !string.IsNullOrEmpty(Value) && Value.ToLower() == "self";
		if (flag)
		{
			EntityNPC respondent = uI.xui.Dialog.Respondent;
			bool flag2 = (object)respondent != null;
			if (flag2)
			{
				Debug.Log("Adding " + ID + "...");
				respondent.Buffs.AddBuff(ID);
			}
		}
		else
		{
			player.Buffs.AddBuff(ID);
		}
	}
}
