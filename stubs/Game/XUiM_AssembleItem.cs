// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The item whose mods the player is assembling, if any.</summary>
public class XUiM_AssembleItem
{
	public ItemStack CurrentItem;
}
