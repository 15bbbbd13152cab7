/// <summary>
/// Passes when the player has at least one dropped backpack position recorded.
/// </summary>
public class DialogRequirementHasPlayerBackpackRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (player.GetDroppedBackpackPositions().Count == 0) return false;
		return true;
	}
}
