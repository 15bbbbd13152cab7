// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A placed auto turret's block state: its owner and whom it is set to shoot.</summary>
public class TileEntityAutoTurret : TileEntity
{
	public PlatformUserIdentifierAbs ownerID;
	public bool TargetSelf;
	public bool TargetAllies;
	public bool TargetStrangers = true;
	public bool TargetZombies = true;

	public TileEntityAutoTurret(Chunk _chunk) : base(_chunk)
	{
	}

	public PlatformUserIdentifierAbs GetOwner() => ownerID;

	public bool IsOwner(PlatformUserIdentifierAbs _userIdentifier) => ownerID != null && ownerID == _userIdentifier;
}
