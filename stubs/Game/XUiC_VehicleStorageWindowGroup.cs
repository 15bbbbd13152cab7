// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The window group of a vehicle's storage.</summary>
public class XUiC_VehicleStorageWindowGroup : XUiController
{
	public static string ID = "vehicleStorage";
}
