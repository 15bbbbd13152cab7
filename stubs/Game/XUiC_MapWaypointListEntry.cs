// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One row of the map's waypoint list.</summary>
public class XUiC_MapWaypointListEntry : XUiController
{
	public bool Selected;
}
