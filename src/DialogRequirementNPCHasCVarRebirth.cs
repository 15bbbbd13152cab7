/*
 * Passes when the talked-to NPC's cvar named by ID equals the number in Value.
 */
using UnityEngine;

public class DialogRequirementNPCHasCVarRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (string.IsNullOrEmpty(Value))
		{
			if (talkingTo.Buffs.HasCustomVar(ID))
			{
				return true;
			}
		}
		float.TryParse(Value, out float num);
		if (talkingTo.Buffs.HasCustomVar(ID))
		{
			float customVar = talkingTo.Buffs.GetCustomVar(ID);
			if (customVar == num)
			{
				return true;
			}
		}
		else
		{
			// A missing cvar still passes when Value reads as 0, so an empty Value passes either
			// way.
			if (num == 0f)
			{
				return true;
			}
		}
		return false;
	}
}
