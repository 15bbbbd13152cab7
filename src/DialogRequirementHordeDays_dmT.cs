using UnityEngine;
// This requirement will return true when not a horde night
public class DialogRequirementIsNotHordeDay : BaseDialogRequirement
{
    /// <summary>
    /// Hides an option on horde days.
    /// </summary>
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        if (RebirthUtilities.IsHordeDay())
        {
            return false;
        }
        return true;
    }
}
// This requirement will return true when IS horde night
public class DialogRequirementIsHordeDay : BaseDialogRequirement
{
    /// <summary>
    /// Shows an option only on horde days.
    /// </summary>
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        if (RebirthUtilities.IsHordeDay())
        {
            return true;
        }
        return false;
    }
}
