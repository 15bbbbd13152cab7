// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The state of one item action of a held item.</summary>
public class ItemActionData
{
	public ItemInventoryData invData;
	public int indexInEntityOfAction;
	public bool running;
	/// <summary>How far a bow or crossbow was drawn (0 to 1) when it let go.</summary>
	public float strainPercent = 1f;
}
