/*
 * Allows the go-home option only when this NPC's hire record holds a respawn position other than
 * the zero vector, which is treated as unset. Without a record, the result is false.
 */
using UnityEngine;
public class DialogRequirementCanGoHomeRebirth : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        // for returning NPC to home respawnLocation
        foreach (RebirthManager.hireInfo hire in RebirthManager.playerHires)
        {
            if (hire.hireID == talkingTo.entityId)
            {
                if (hire.reSpawnPosition != new Vector3(0, 0, 0))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
