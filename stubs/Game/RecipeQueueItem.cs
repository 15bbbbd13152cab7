// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A recipe waiting in a workstation's queue: how many are still to make, at what quality, and the time left on the current one.</summary>
public class RecipeQueueItem
{
	public Recipe Recipe;
	public short Multiplier;
	public ushort Quality;
	public float CraftingTimeLeft;
	public float OneItemCraftTime;
}
