// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The tag groups FastTags are kept in.</summary>
public static class TagGroup
{
	public class Global
	{
	}

	public class Poi
	{
	}
}
