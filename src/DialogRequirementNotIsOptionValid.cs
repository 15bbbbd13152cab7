/// <summary>
/// Passes when RebirthUtilities.IsOptionAvailable rejects the three comma-separated parts of Value.
/// </summary>
public class DialogRequirementNotIsOptionValid : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		string[] opt = this.Value.Split(',');
		return !RebirthUtilities.IsOptionAvailable(opt[0], opt[1], opt[2]);
	}
}
