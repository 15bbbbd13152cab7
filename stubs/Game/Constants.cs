// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public static class Constants
{
	public static VersionInformation cVersionInformation = new VersionInformation("V 1.0");
}
