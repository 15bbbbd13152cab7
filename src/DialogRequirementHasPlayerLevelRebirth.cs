/// <summary>
/// Compares the player's cvar named by ID with the number in Value. Value may start with an
/// operator ("&gt;=", "LTE", "&gt;", "LT", "!="); with none, the check is for equality. An empty
/// Value fails.
/// </summary>
public class DialogRequirementHasPlayerLevelRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (string.IsNullOrEmpty(Value))
		{
			return false;
		}
		
		var minLevel = player.Buffs.GetCustomVar(ID);
		var lookingFor = Value;
		// The order of checks matters: ">=" must be tried before ">" and "LTE" before "LT", since
		// each longer one contains the shorter. For example, ">=5" passes with the cvar at 7, and
		// "LT5" fails with it at 5.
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
