/*
 * Fails when the player's cvar named by ID equals the number in Value. With an empty Value, it
 * fails only while the cvar is above 0.
 */
using UnityEngine;

public class DialogRequirementPlayerNotHasCVarRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		var hasVar = player.Buffs.GetCustomVar(ID);
		if (string.IsNullOrEmpty(Value))
		{
			if (hasVar > 0)
			{
				return false;
			}
			return true;
		}
		float.TryParse(Value, out float num);
		if (hasVar == num)
		{
			return false;
		}
		
		return true;
	}
}
