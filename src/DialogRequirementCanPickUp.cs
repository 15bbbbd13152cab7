/// <summary>
/// Passes when the talked-to NPC's entity class has a "SpawnBlock" property.
/// </summary>
public class DialogRequirementCanPickUp : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (talkingTo.EntityClass.Properties.Values.ContainsKey("SpawnBlock"))
		{
			return true;
		}
		return false;
	}
}
