// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One action (primary, secondary) of an item class.</summary>
public class ItemAction
{
	/// <summary>Whether the action is under way (an attack swinging, a shot firing).</summary>
	public virtual bool IsActionRunning(ItemActionData _actionData) => _actionData != null && _actionData.running;
	/// <summary>How far the action reaches.</summary>
	public float Range;
	/// <summary>The experience a hit with it gives, and the multiplier for bonus experience.</summary>
	public int ActionExp;
	public float ActionExpBonusMultiplier = 1f;

	/// <summary>The chance (percent) that a hit takes off a limb; the stand-in's actions take none.</summary>
	public static int GetDismemberChance(ItemActionData _actionData, WorldRayHitInfo _hitInfo) => 0;

	public void CancelAction(ItemActionData _actionData)
	{
		_actionData.running = false;
	}

	public virtual bool AllowConcurrentActions() => false;

	public virtual bool HasRadial() => false;

	public virtual void SetupRadial(XUiC_Radial _xuiRadialWindow, EntityPlayerLocal _epl)
	{
	}

	/// <summary>The state one use of this action keeps.</summary>
	public virtual ItemActionData CreateModifierData(ItemInventoryData _invData, int _indexInEntityOfAction)
	{
		return new ItemActionData { invData = _invData, indexInEntityOfAction = _indexInEntityOfAction };
	}
}
