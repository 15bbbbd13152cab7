// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A marker a player set on the map.</summary>
public class Waypoint
{
	public Vector3i pos;
	public AuthoredText name = new AuthoredText();
	public NavObject navObject;
	public string icon;
	public PlatformUserIdentifierAbs ownerId;
	public bool bIsAutoWaypoint;
	public bool bUsingLocalizationId;
}

/// <summary>The waypoints of a player.</summary>
public class WaypointCollection
{
	public HashSetList<Waypoint> Collection = new HashSetList<Waypoint>();
}
