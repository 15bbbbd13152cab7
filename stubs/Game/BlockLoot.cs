// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A block that holds loot: "Search" opens its container.</summary>
public class BlockLoot : Block
{
	public BlockActivationCommand[] cmds = { new BlockActivationCommand("Search", "search", true) };

	public BlockLoot()
	{
		HasTileEntity = true;
	}

	public override bool HasBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => true;

	public override BlockActivationCommand[] GetBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => cmds;

	/// <summary>"Search" opens the container: it counts as touched from then on.</summary>
	public override bool OnBlockActivated(string _commandName, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player)
	{
		if (_commandName != "Search" || !(_world.GetTileEntity(_cIdx, _blockPos) is TileEntityLootContainer container))
		{
			return false;
		}
		container.bTouched = true;
		return true;
	}
}
