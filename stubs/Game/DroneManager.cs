// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class DroneManager
{
	/// <summary>Set while the drone's camera has the local player's control.</summary>
	public static bool Debug_LocalControl;
}
