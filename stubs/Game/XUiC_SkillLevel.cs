// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One level of a skill's level row (a perk's or an attribute's); its buy icon is bound as {buyicon}.</summary>
public class XUiC_SkillLevel : XUiController
{
	public int level;
	public ProgressionValue CurrentSkill;

	public override bool GetBindingValue(ref string _value, string _bindingName)
	{
		if (_bindingName == "buyicon")
		{
			_value = "";
			return true;
		}
		return false;
	}
}
