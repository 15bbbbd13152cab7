// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The UI's view of the workstation a player has open.</summary>
public class XUiM_Workstation
{
	public TileEntityWorkstation TileEntity;

	public XUiM_Workstation(TileEntityWorkstation _te)
	{
		TileEntity = _te;
	}

	public void SetIsBurning(bool _isBurning) => TileEntity.IsBurning = _isBurning;
}
