/*
 * Passes when the player's cvar named by ID equals the number in Value, or, with an empty Value,
 * when the player has the cvar at all. A missing cvar always fails.
 */
using UnityEngine;

public class DialogRequirementPlayerHasCVarRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (string.IsNullOrEmpty(Value))
		{
			if (player.Buffs.HasCustomVar(ID))
			{
				return true;
			}
		}
		float.TryParse(Value, out float num);
		if (player.Buffs.HasCustomVar(ID))
		{
			float customVar = player.Buffs.GetCustomVar(ID);
			if (customVar == num)
			{
				return true;
			}
		}
		else
		{
			return false;
		}
		return false;
	}
}
