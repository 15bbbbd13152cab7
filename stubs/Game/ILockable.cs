// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Something with an owner that can be locked, and the players the owner lets in.</summary>
public interface ILockable
{
	bool IsLocked();

	bool IsOwner(PlatformUserIdentifierAbs _userIdentifier);

	bool IsUserAllowed(PlatformUserIdentifierAbs _userIdentifier);
}
