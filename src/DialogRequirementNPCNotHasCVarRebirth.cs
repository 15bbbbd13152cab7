/*
 * Fails when the talked-to NPC's cvar named by ID equals the number in Value, or, with an empty
 * Value, when the NPC has the cvar at all. A missing cvar always passes.
 */
using UnityEngine;

public class DialogRequirementNPCNotHasCVarRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (string.IsNullOrEmpty(Value))
		{
			if (talkingTo.Buffs.HasCustomVar(ID))
			{
				return false;
			}
		}
		float.TryParse(Value, out float num);
		if (talkingTo.Buffs.HasCustomVar(ID))
		{
			float customVar = talkingTo.Buffs.GetCustomVar(ID);
			if (customVar == num)
			{
				return false;
			}
		}
		else
		{
			return true;
		}
		return true;
	}
}
