// check if player or NPC owner has repair help buff
public class DialogRequirementCanRepairRebirth : BaseDialogRequirement
{
    /// <summary>
    /// Hides the repair option while the player, or the NPC's owner, already carries the repair
    /// help buff. An NPC without an owner is judged on the player's buff alone.
    /// </summary>
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        if (player.Buffs.HasBuff("ZalroDexHelpRepairBuff"))
        {
            return false;
        }
        EntityNPCRebirth traderNPC = (EntityNPCRebirth)talkingTo;
        if (traderNPC != null && traderNPC.LeaderUtils.Owner)
        {
            if (traderNPC.LeaderUtils.Owner.Buffs.HasBuff("ZalroDexHelpRepairBuff"))
            {
                return false;
            }
        }
        return true;
    }
}
