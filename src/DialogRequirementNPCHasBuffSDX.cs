/*
 * Checks the talked-to NPC's buffs: a comma list passes if the NPC has any of them, and a single
 * name passes if it has that buff.
 */
using System.Linq;

public class DialogRequirementNPCHasBuffSDX : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int num = -1;
		string[] array = Value.Split(',');
		bool flag = Value.Contains(",");
		if (flag)
		{
			num = array.Count(t => talkingTo.Buffs.HasBuff(t));
			if (num > 0)
			{
				return true;
			}
			return false;
		}
		else
		{
			bool flag2 = Value.StartsWith("!");
			if (flag2)
			{
				// With a leading "!", a missing buff passes; otherwise the lookup below uses Value
				// with the "!" kept.
				string newValue = Value.Replace("!", "");
				if (!talkingTo.Buffs.HasBuff(newValue))
					return true;
			}
			bool flag3 = talkingTo.Buffs.HasBuff(Value);
			if (flag3)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
