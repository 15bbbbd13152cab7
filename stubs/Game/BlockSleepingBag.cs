// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A sleeping bag or bed: two cells, the second one next to the placed one as its rotation turns it.</summary>
public class BlockSleepingBag : Block
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void PlaceBlock(WorldBase _world, BlockPlacement.Result _bpResult, EntityAlive _ea)
	{
		base.PlaceBlock(_world, _bpResult, _ea);
	}

	/// <summary>The offset of the second cell for a rotation: 0 north, 1 east, 2 south, 3 west.</summary>
	public Vector3i rotationToAddVector(int _rotation)
	{
		switch (_rotation & 3)
		{
			case 1: return new Vector3i(1, 0, 0);
			case 2: return new Vector3i(0, 0, -1);
			case 3: return new Vector3i(-1, 0, 0);
			default: return new Vector3i(0, 0, 1);
		}
	}
}
