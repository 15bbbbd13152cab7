// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One level of an attribute's level row.</summary>
public class XUiC_SkillAttributeLevel : XUiC_SkillLevel
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string _value, string _bindingName) => base.GetBindingValue(ref _value, _bindingName);
}
