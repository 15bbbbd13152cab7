// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A grown crop, ready to harvest.</summary>
public class BlockCropsGrown : Block
{
	public float bonusHarvestDivisor = 1f;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string GetActivationText(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
	{
		return base.GetActivationText(_world, _blockValue, _clrIdx, _blockPos, _entityFocusing);
	}
}
