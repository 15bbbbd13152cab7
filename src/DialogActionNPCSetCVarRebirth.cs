/*
 * Writes the dialog's Value, parsed as a float, into the cvar named by ID on the NPC whose id the
 * player keeps in the CurrentNPC cvar. An empty Value becomes "0", and an unparsable one also
 * yields 0 because TryParse sets its output to 0 on failure.
 */
using System;
// for setting stats etc.
public class DialogActionNPCSetCVarRebirth : DialogActionAddBuff
{
    public override void PerformAction(EntityPlayer player)
    {
        if (String.IsNullOrEmpty(this.Value))
            this.Value = "0";

        float result;
        float.TryParse(Value, out result);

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
        if (traderNPC == null)
            return;

        if (result == 0)
            traderNPC.Buffs.SetCustomVar(this.ID, 0, true);
        else
            traderNPC.Buffs.SetCustomVar(this.ID, result, true);
    }
}
