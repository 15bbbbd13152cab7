// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>
/// One row of a crafting perk's window: an item the perk unlocks. The mod's prefix answers its
/// {notcomplete} and {nextpoints} whole, so the stand-in leaves the host's own answer out.
/// </summary>
public class XUiC_SkillCraftingInfoEntry : XUiController
{
	public ProgressionClass.DisplayData data;
	public string color_lbl_available;
	public string color_bg_locked;
	public string color_lbl_locked;
	public CachedStringFormatterXuiRgbaColor durabilitycolorFormatter = new CachedStringFormatterXuiRgbaColor();
	public CachedStringFormatterXuiRgbaColor nextdurabilitycolorFormatter = new CachedStringFormatterXuiRgbaColor();
	public bool isSelected;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string _value, string _bindingName) => base.GetBindingValue(ref _value, _bindingName);
}
