// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A kind of map marker, as nav_objects.xml names it.</summary>
public class NavObjectClass
{
	public string NavObjectClassName;
}
