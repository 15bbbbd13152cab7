// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The list of waypoints on the map window; keeps how often it was refreshed and which waypoint is selected.</summary>
public class XUiC_MapWaypointList : XUiController
{
	public int Updates;
	public Waypoint SelectedWaypoint;
	public XUiC_MapWaypointListEntry SelectedWaypointEntry;

	public void UpdateWaypointsList(Waypoint _selectThisWaypoint = null) => Updates++;

	public Waypoint GetSelectedWaypoint() => SelectedWaypoint;

	/// <summary>The remove button: removes the selected waypoint from the player's.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void onWaypointRemovePressed(XUiController _sender, int _mouseButton)
	{
		if (SelectedWaypoint != null)
		{
			xui.playerUI.entityPlayer.Waypoints.Collection.Remove(SelectedWaypoint);
			SelectedWaypoint = null;
			UpdateWaypointsList();
		}
	}
}
