// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A marker on the map and compass.</summary>
public class NavObject
{
}
