/// <summary>
/// Passes only when the NPC's $Leader cvar, truncated to int, equals this player's entity id.
/// </summary>
public class DialogRequirementIsLeaderRebirth : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        return (int)talkingTo.Buffs.GetCustomVar("$Leader", 0) == (int)player.entityId;
    }
}
