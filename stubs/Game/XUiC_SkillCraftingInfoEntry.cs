// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>
/// One row of a crafting perk's window: an item the perk unlocks ({notcomplete} while the player's
/// perk level has not unlocked all of it, {nextpoints} the level it unlocks next at).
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
	public override bool GetBindingValue(ref string _value, string _bindingName)
	{
		if (data != null && (_bindingName == "notcomplete" || _bindingName == "nextpoints"))
		{
			int level = xui.playerUI.entityPlayer.Progression.GetProgressionValue(data.Owner.Name).Level;
			_value = _bindingName == "notcomplete" ? (!data.IsComplete(level)).ToString() : data.GetNextPoints(level).ToString();
			return true;
		}
		return false;
	}
}
