/*
 * Passes when this NPC's hire record has a respawn position that differs from its current
 * position. The coordinates are compared with exact float equality, so a respawn point of
 * (10,5,10) against an NPC at (10,5,10.01) passes. The loop stops at the first record for the NPC,
 * and with no record the result is false.
 */
using UnityEngine;
// for returning NPC to home respawnLocation
public class DialogRequirementNotHomeRebirth : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        foreach (RebirthManager.hireInfo hire in RebirthManager.playerHires)
        {
            if (hire.hireID == talkingTo.entityId)
            {
                float npcPosX = talkingTo.position.x;
                float npcPosY = talkingTo.position.y;
                float npcPosZ = talkingTo.position.z;

                float reSpawnPosX = hire.reSpawnPosition.x;
                float reSpawnPosY = hire.reSpawnPosition.y;
                float reSpawnPosZ = hire.reSpawnPosition.z;

                if (!(reSpawnPosX == npcPosX && reSpawnPosY == npcPosY && reSpawnPosZ == npcPosZ))
                {
                    return true;
                }

                break;
            }
        }
        return false;
    }
}
