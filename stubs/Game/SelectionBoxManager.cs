// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The edit mode's selection boxes (prefab volumes); none outside the editor.</summary>
public class SelectionBoxManager
{
	public static SelectionBoxManager Instance = new SelectionBoxManager();

	public void CheckKeys(GameManager _gameManager, PlayerActionsLocal _playerActions, WorldRayHitInfo _hitInfo)
	{
	}

	public bool ConsumeScrollWheel(float _scrollWheelInput, PlayerActionsLocal _playerInput) => false;

	public bool Select(WorldRayHitInfo _hitInfo) => false;
}
