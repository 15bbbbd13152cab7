// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A gun's or bow's action: it fires and reloads.</summary>
public class ItemActionRanged : ItemActionAttack
{
	/// <summary>Stops a reload under way: the action is no longer running.</summary>
	public void CancelReload(ItemActionData _actionData)
	{
		_actionData.running = false;
	}
}
