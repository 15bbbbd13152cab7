/*
 * Passes only when the player has none of the buffs in Value, which may be a comma list or a
 * single name.
 */
using System.Linq;

public class DialogRequirementNotHasBuffRebirth : BaseDialogRequirement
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
				return false;
			}
			return true;
		}
		else
		{
			bool flag3 = !player.Buffs.HasBuff(Value);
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
