/*
 * Passes when the NPC's CurrentOrder cvar, cast to int with a default of 0, appears in Value's
 * comma list. For example, Value "1, 2" accepts follow (1) and stay or guard (2). A non-numeric
 * entry makes int.Parse throw.
 */
using System.Collections.Generic;
using System.Linq;
// This requirement will return true if current order
public class DialogRequirementHasCurrentOrder : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        EntityAliveV2 traderNPC = (EntityAliveV2)talkingTo;
        if (traderNPC != null)
        {
            List<int> requiredValues = Value.Split(',').Select(v => int.Parse(v.Trim())).ToList();
            int currentOrder = (int)traderNPC.Buffs.GetCustomVar("CurrentOrder", 0);
            if (requiredValues.Contains(currentOrder))
            {
                return true;
            }
        }
        return false;
    }
}
