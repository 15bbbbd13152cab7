/*
 * Marks the NPC chosen through the player's CurrentNPC cvar to respawn. It records the NPC's
 * current position and rotation in its hire record under the reSpawnPosition key. A tooltip then
 * names the NPC to the primary player, and any exception from that tooltip is swallowed, so the
 * record stays stored even if the UI lookup fails.
 */
using System;
using UnityEngine;
public class DialogActionSetRespawnPointRebirth : DialogActionAddBuff
{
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
            traderNPC.bWillRespawn = true;
            RebirthManager.UpdateHireInfo(traderNPC.entityId, "reSpawnPosition", "", traderNPC.position.ToString(), traderNPC.rotation.ToString(), -1);
            try
            {
                GameManager.ShowTooltip(GameManager.Instance.World.GetPrimaryPlayer().PlayerUI.xui.playerUI.entityPlayer, Localization.Get("ttSetRespawnPoint") + " " + traderNPC.EntityName);
            }
            catch (Exception)
            {
            }
        }
    }
}
