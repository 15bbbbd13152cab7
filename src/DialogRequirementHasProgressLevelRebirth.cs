/// <summary>
/// Compares the player's level in the progression named by ID with the number in Value. Value may
/// start with an operator ("&gt;=", "LTE", "&gt;", "LT", "!="); with none, the check is for
/// equality. An empty Value fails.
/// </summary>
public class DialogRequirementHasProgressLevelRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (string.IsNullOrEmpty(Value))
		{
			return false;
		}
		
		var minLevel = player.Progression.GetProgressionValue(ID).Level;
		var lookingFor = Value;
		// ">=" is tried before ">" and "LTE" before "LT" because each contains the shorter. A
		// number TryParse can't read becomes 0, so "LT" alone means a level below 0.
		if (lookingFor.Contains(">="))
		{
			lookingFor = lookingFor.Replace(">=", "");
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel >= maxLevel)
			{
				return true;
			}
		} else if(lookingFor.Contains("LTE"))
		{
			lookingFor = lookingFor.Replace("LTE", "");
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel <= maxLevel)
			{
				return true;
			}
		} else if(lookingFor.Contains(">"))
		{
			lookingFor = lookingFor.Replace(">", "");
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel > maxLevel)
			{
				return true;
			}
		} else if(lookingFor.Contains("LT"))
		{
			lookingFor = lookingFor.Replace("LT", "");
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel < maxLevel)
			{
				return true;
			}
		} else if(lookingFor.Contains("!="))
		{
			lookingFor = lookingFor.Replace("!=", "");
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel != maxLevel)
			{
				return true;
			}
		} else
		{
			float.TryParse(lookingFor, out float maxLevel);
			if (minLevel == maxLevel)
			{
				return true;
			}
		}
		return false;
	}
}
