// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A loot container that can be locked.</summary>
public class BlockSecureLoot : BlockLoot
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Init() => base.Init();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool HasBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => base.HasBlockActivationCommands(_world, _blockValue, _clrIdx, _blockPos, _entityFocusing);
}
