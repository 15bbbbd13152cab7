/*
 * A comma list passes only if the talked-to NPC has none of its buffs; a single name passes if the
 * NPC lacks that buff.
 */
using System.Linq;

public class DialogRequirementNPCNotHasBuffSDX : BaseDialogRequirement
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
				return false;
			}
			return true;
		}
		else
		{
			bool flag2 = Value.StartsWith("!");
			if (flag2)
			{
				// With a leading "!", a missing buff fails; otherwise the lookup below uses Value
				// with the "!" kept.
				string newValue = Value.Replace("!", "");
				if (!talkingTo.Buffs.HasBuff(newValue))
					return false;
			}
			bool flag3 = talkingTo.Buffs.HasBuff(Value);
			bool result;
			if (flag3)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
	}
}
