// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A container with an owner that can lock it, open to the owner and the players it allows.</summary>
public class TileEntitySecureLootContainer : TileEntityLootContainer, ILockable
{
	public PlatformUserIdentifierAbs ownerID;
	public bool isLocked;
	public readonly List<PlatformUserIdentifierAbs> allowedUserIds = new List<PlatformUserIdentifierAbs>();

	public TileEntitySecureLootContainer(Chunk _chunk) : base(_chunk)
	{
	}

	public bool IsLocked() => isLocked;

	public bool IsOwner(PlatformUserIdentifierAbs _userIdentifier) => _userIdentifier != null && _userIdentifier == ownerID;

	public bool IsUserAllowed(PlatformUserIdentifierAbs _userIdentifier) => IsOwner(_userIdentifier) || allowedUserIds.Contains(_userIdentifier);
}
