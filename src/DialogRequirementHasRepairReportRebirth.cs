/*
 * Passes when the NPC's strSerialize text has anything besides whitespace, which is taken to mean
 * that a repair report is waiting.
 */
using System;
// for repair order
public class DialogRequirementHasRepairReportRebirth : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        EntityNPCRebirth traderNPC = (EntityNPCRebirth)talkingTo;
        if (traderNPC != null)
        {
            if (traderNPC.strSerialize.Trim().Length > 0)
            {
                return true;
            }
        }
        return false;
    }
}
