/*
 * Logs stats for the acting entity through RebirthUtilities.LogStats, and does nothing when there
 * is none.
 */
using UnityEngine.Scripting;

public class MinEventActionLogStatsRebirth : MinEventActionTargetedBase
{
    public override void Execute(MinEventParams _params)
    {
        EntityAlive _self = _params.Self;
        if (_self == null)
        {
            return;
        }
        RebirthUtilities.LogStats(_self);
    }
}
