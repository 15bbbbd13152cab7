// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using Platform;

/// <summary>Who a player is, for showing their name: their id and play group.</summary>
public class PlayerData
{
	public PlatformUserIdentifierAbs PrimaryId;
	public EPlayGroup PlayGroup;
}
