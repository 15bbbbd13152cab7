// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The second cell of a two-cell block (a bed, a bag): it goes when its block goes.</summary>
public class BlockSiblingRemove : Block
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
	}
}
