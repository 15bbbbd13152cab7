// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A wreck (car, trash) that holds loot and explodes when destroyed.</summary>
public class BlockCarExplodeLoot : BlockLoot
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Init() => base.Init();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool HasBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => base.HasBlockActivationCommands(_world, _blockValue, _clrIdx, _blockPos, _entityFocusing);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override BlockActivationCommand[] GetBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => base.GetBlockActivationCommands(_world, _blockValue, _clrIdx, _blockPos, _entityFocusing);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool OnBlockActivated(string _commandName, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player) => base.OnBlockActivated(_commandName, _world, _cIdx, _blockPos, _blockValue, _player);
}
