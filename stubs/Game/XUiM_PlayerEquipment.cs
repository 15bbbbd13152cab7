// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The equipment window's model.</summary>
public class XUiM_PlayerEquipment
{
	/// <summary>How often the equipment display was refreshed.</summary>
	public int refreshCount;

	public void RefreshEquipment()
	{
		refreshCount++;
	}
}
