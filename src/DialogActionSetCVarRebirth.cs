/*
 * Sets the player's cvar named by ID to the number in Value; an empty or unparsable Value gives 0.
 */
using UnityEngine;

public class DialogActionSetCVarRebirth : DialogActionAddBuff
{
	public override void PerformAction(EntityPlayer player)
	{
		if (string.IsNullOrEmpty(Value)) Value = "0";
		float.TryParse(Value, out float num);
		if (num == 0)player.Buffs.SetCustomVar(ID, 0, true);
		else player.Buffs.SetCustomVar(ID, num, true);
	}
}
