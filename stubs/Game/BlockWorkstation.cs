// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A workstation block (forge, campfire, workbench ...).</summary>
public class BlockWorkstation : Block
{
	/// <summary>Shows the burning particles of a workstation that is on; only draws.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void checkParticles(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue)
	{
	}
}
