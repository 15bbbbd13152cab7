// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What the game keeps of one player: their platform id and their entity.</summary>
public class PersistentPlayerData
{
	public PlatformUserIdentifierAbs UserIdentifier;
	public int EntityId = -1;
}
