// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The list of waypoints on the map window; keeps how often it was refreshed.</summary>
public class XUiC_MapWaypointList : XUiController
{
	public int Updates;

	public void UpdateWaypointsList(Waypoint _selectThisWaypoint = null) => Updates++;
}
