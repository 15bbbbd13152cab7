// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Who a player is on their platform.</summary>
public class PlatformUserIdentifierAbs
{
	public string ReadablePlatformUserIdentifier;

	public string CombinedString => ReadablePlatformUserIdentifier;

	public override string ToString() => ReadablePlatformUserIdentifier;
}
