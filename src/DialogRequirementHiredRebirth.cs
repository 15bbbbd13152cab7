/// <summary>
/// Counts an NPC as hired when its $Leader cvar is above 0. A Value of "not", in any case, inverts
/// the result.
/// </summary>
public class DialogRequirementHiredRebirth : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        bool hired = false;
        if (talkingTo.Buffs.GetCustomVar("$Leader", 0) > 0)
        {
            hired = true;
        }

        if (Value.EqualsCaseInsensitive("not"))
        {
            return !hired;
        }
        return hired;
    }
}
