/*
 * Removes the acting entity from the world. Turrets are handled directly and every other entity
 * goes through RebirthUtilities.DespawnEntity.
 */
using UnityEngine.Scripting;

public class MinEventActionDespawnEntity : MinEventActionTargetedBase
{
    public override void Execute(MinEventParams _params)
    {
        EntityAlive _self = _params.Self;
        if (_self == null)
        {
            return;
        }
        if (_self is EntityTurret)
        {
            EntityTurret _turret = (EntityTurret)_self;
            // The turret path sets a cvar to 2 and turns off respawning before the entity is
            // removed as Despawned.
            _self.Buffs.SetCustomVar("$FR_Turret_Temp", 2, true);
            _self.bWillRespawn = false;
            GameManager.Instance.World.RemoveEntity(_self.entityId, EnumRemoveEntityReason.Despawned);
            return;
        }
        RebirthUtilities.DespawnEntity(_self);
    }
}
