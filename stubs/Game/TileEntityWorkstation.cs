// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A workstation's state: whether it burns, its crafting queue (the last entry is being made) and its output slots.</summary>
public class TileEntityWorkstation : TileEntity
{
	public bool isBurning;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TileEntityWorkstation(Chunk _chunk) : base(_chunk)
	{
	}

	public bool IsBurning
	{
		get => isBurning;
		set => isBurning = value;
	}
}
