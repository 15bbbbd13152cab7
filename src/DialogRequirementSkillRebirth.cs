/*
 * Passes when the player's calculated level in the progression named by ID equals Value exactly.
 * The description shows the progression's localized name and that number in parentheses, such as
 * "(Name 3)".
 */
using System;
using UnityEngine.Scripting;

[Preserve]
public class DialogRequirementSkillRebirth : BaseDialogRequirement
{
	public override RequirementTypes RequirementType
	{
		get
		{
			return RequirementTypes.Skill;
		}
	}

	public override string GetRequiredDescription(EntityPlayer player)
	{
		ProgressionValue progressionValue = player.Progression.GetProgressionValue(this.ID);
		return string.Format("({0} {1})", Localization.Get(progressionValue.ProgressionClass.NameKey), Convert.ToInt32(this.Value));
	}

	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{

		bool flag = false;
		// This is equality only, so a level above Value fails.
		flag = (player.Progression.GetProgressionValue(this.ID).calculatedLevel == Convert.ToInt32(this.Value));
		return flag;
	}
}
