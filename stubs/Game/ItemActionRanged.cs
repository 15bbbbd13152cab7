// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A gun's or bow's action: it fires and reloads.</summary>
public class ItemActionRanged : ItemActionAttack
{
	/// <summary>Stops a reload under way: the action is no longer running.</summary>
	public void CancelReload(ItemActionData _actionData)
	{
		_actionData.running = false;
	}

	public int BulletsPerMagazine = 1;
	/// <summary>Seconds between shots.</summary>
	public float Delay = 1f;

	public class ItemActionDataRanged : ItemActionData
	{
		/// <summary>The delay between shots before any effect changes it.</summary>
		public float OriginalDelay;
	}

	public override ItemActionData CreateModifierData(ItemInventoryData _invData, int _indexInEntityOfAction)
	{
		return new ItemActionDataRanged { invData = _invData, indexInEntityOfAction = _indexInEntityOfAction, OriginalDelay = Delay };
	}
}
