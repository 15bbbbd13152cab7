// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One level of a skill's level row; its buy icon is bound as {buyicon}.</summary>
public class XUiC_SkillAttributeLevel : XUiController
{
	public int level;
	public ProgressionValue CurrentSkill;

	[MethodImpl(MethodImplOptions.NoInlining)]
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
