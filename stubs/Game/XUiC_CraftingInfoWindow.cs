// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The crafting window's details of the selected recipe, with the quality tier to craft.</summary>
public class XUiC_CraftingInfoWindow : XUiController
{
	public const int maxCraftingTier = 6;

	public Recipe recipe;
	public int selectedCraftingTier = 1;
	public CachedStringFormatter<int> durabilitytextFormatter = new CachedStringFormatter<int>(_tier => _tier.ToString());
	public CachedStringFormatterXuiRgbaColor durabilitycolorFormatter = new CachedStringFormatterXuiRgbaColor();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		bool quality = recipe != null && recipe.GetOutputItemClass().ShowQualityBar;
		switch (bindingName)
		{
			case "durabilitytext":
				value = quality ? durabilitytextFormatter.Format(selectedCraftingTier) : "";
				return true;
			case "durabilitycolor":
				value = durabilitycolorFormatter.Format(QualityInfo.GetTierColor(selectedCraftingTier));
				return true;
			case "enableaddquality":
				value = (quality && selectedCraftingTier < maxCraftingTier).ToString();
				return true;
		}
		return false;
	}
}
