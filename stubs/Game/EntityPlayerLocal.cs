// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class EntityPlayerLocal : EntityPlayer
{
	public WaypointCollection Waypoints = new WaypointCollection();

	public LocalPlayerUI PlayerUI => LocalPlayerUI.GetUIForPlayer(this);
}
