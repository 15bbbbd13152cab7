/*
 * A comma list in Value passes if the player has any of its buffs; a single name passes if the
 * player has that buff.
 */
using System.Linq;

public class DialogRequirementHasBuffRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int num = -1;
		string[] array = Value.Split(',');
		bool flag = Value.Contains(",");
		if (flag)
		{
			num = array.Count(t => player.Buffs.HasBuff(t));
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
				if (!player.Buffs.HasBuff(newValue))
					return true;
			}
			bool flag3 = player.Buffs.HasBuff(Value);
			bool result;
			if (flag3)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
	}
}
