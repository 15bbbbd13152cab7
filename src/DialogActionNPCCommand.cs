// for actions calling players followers
public class DialogActionNPCCommand : DialogActionAddBuff
{
    /// <summary>
    /// Acts on the NPC whose entity id the player keeps in the CurrentNPC cvar, not on the dialog
    /// respondent. Without that cvar, nothing happens.
    /// </summary>
    public override void PerformAction(EntityPlayer player)
    {
        int currentNPCX = -1;
        if ((player.Buffs.HasCustomVar("CurrentNPC")))
        {
            currentNPCX = (int)player.Buffs.GetCustomVar("CurrentNPC", 0f);
        }
        if (currentNPCX == -1)
        {
            return;
        }

        EntityAliveV2 traderNPC = GameManager.Instance.World.GetEntity(currentNPCX) as EntityAliveV2;
        if (traderNPC)
        {
            float varNPCModMode;
            float varNPCModStopAttacking;
            // The match on ID is exact and case-sensitive, and any ID other than "follow" does
            // nothing. This follow only syncs the two control buffs and sets CurrentOrder to 1. It
            // does not clear a guard point or add a companion.
            switch (ID)
            {
                case "follow":
                    varNPCModMode = player.Buffs.GetCustomVar("varNPCModMode", 0);
                    varNPCModStopAttacking = player.Buffs.GetCustomVar("varNPCModStopAttacking", 0);
                    if (varNPCModMode == 0)
                    {
                        traderNPC.Buffs.AddBuff("buffNPCModFullControlMode", -1, true, false, -1);
                    }
                    else
                    {
                        traderNPC.Buffs.RemoveBuff("buffNPCModFullControlMode", true);
                    }
                    if (varNPCModStopAttacking == 1)
                    {
                        traderNPC.Buffs.AddBuff("buffNPCModStopAttacking", -1, true, false, -1);
                    }
                    else
                    {
                        traderNPC.Buffs.RemoveBuff("buffNPCModStopAttacking", true);
                    }
                    traderNPC.Buffs.SetCustomVar("CurrentOrder", 1, true);
                    break;
            }
        }
    }
}
