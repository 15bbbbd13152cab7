// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class VersionInformation
{
	public readonly string LongString;

	public VersionInformation(string _longString)
	{
		LongString = _longString;
	}
}
