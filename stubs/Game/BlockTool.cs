// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The edit mode's tool for blocks: outside the editor it takes no keys and no clicks.</summary>
public class BlockTool
{
	public void CheckKeys(ItemInventoryData _data, WorldRayHitInfo _hitInfo, PlayerActionsLocal _playerActions)
	{
	}

	public bool ConsumeScrollWheel(ItemInventoryData _data, float _scrollWheelInput, PlayerActionsLocal _playerInput) => false;

	public bool ExecuteAttackAction(ItemInventoryData _data, bool _bReleased, PlayerActionsLocal _playerActions) => false;

	public bool ExecuteUseAction(ItemInventoryData _data, bool _bReleased, PlayerActionsLocal _playerActions) => false;
}
