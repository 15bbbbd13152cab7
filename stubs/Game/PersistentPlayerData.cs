// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using Platform;

/// <summary>What the game keeps of one player: their platform id, entity, name, play group, allies (ACL) and whom they block.</summary>
public class PersistentPlayerData
{
	public PlatformUserIdentifierAbs UserIdentifier;
	public int EntityId = -1;
	public PersistentPlayerName PlayerName = new PersistentPlayerName();
	public EPlayGroup PlayGroup;
	public HashSet<PlatformUserIdentifierAbs> ACL = new HashSet<PlatformUserIdentifierAbs>();
	public PlatformUserData PlatformData = new PlatformUserData();

	public PlatformUserIdentifierAbs PrimaryId => UserIdentifier;

	/// <summary>Who the player is, as a name display shows it.</summary>
	public PlayerData PlayerData => new PlayerData { PrimaryId = PrimaryId, PlayGroup = PlayGroup };
}

/// <summary>A player's name as the game stores it.</summary>
public class PersistentPlayerName
{
	public string DisplayName;
}
