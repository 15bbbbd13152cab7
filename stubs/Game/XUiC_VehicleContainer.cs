// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The grid of a vehicle's storage slots.</summary>
public class XUiC_VehicleContainer : XUiController
{
}
