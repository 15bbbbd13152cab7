// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A player's drone: its owner is its ally.</summary>
public class EntityDrone : EntityAlive
{

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool isAlly(EntityAlive _target)
	{
		return _target.entityId == belongsPlayerId;
	}

	/// <summary>A locked drone lets only its allowed users in.</summary>
	public bool isLocked;
	public readonly System.Collections.Generic.List<PlatformUserIdentifierAbs> allowedUsers = new System.Collections.Generic.List<PlatformUserIdentifierAbs>();

	public bool IsLocked() => isLocked;

	public bool IsUserAllowed(PlatformUserIdentifierAbs _userIdentifier) => allowedUsers.Contains(_userIdentifier);
}
