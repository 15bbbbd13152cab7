/*
 * Decides whether a turret should ignore a target, setting __result to true to ignore it and
 * returning false so the original check is skipped. Cheap rejections come first: the facing test,
 * dead targets, and crates, turrets and drones. Vehicles are replaced by their main attached
 * entity. Players are then filtered by ownership, ally status, the turret's target settings and
 * the server's player-killing mode. Any target that survives, including players, gets a final
 * faction check against the turret owner, or against the block's own faction when the owner is not
 * loaded.
 */
using UnityEngine;
using HarmonyLib;

namespace Harmony.AutoTurretFireControllerPatches
{
   
    [HarmonyPatch(typeof(AutoTurretFireController))]
    [HarmonyPatch("shouldIgnoreTarget")]
    public class shouldIgnoreTargetPatch
    {
        public static bool Prefix(AutoTurretFireController __instance, ref bool __result, Entity _target, ref EntityAlive ___currentEntityTarget)
        {
            __result = false;
            // The dot product is positive when the target's offset from the turret block has a
            // component along the cone's forward direction. Such targets are ignored, and the
            // remembered current target is cleared if it is this one so the turret drops it.
            if (Vector3.Dot(_target.position - __instance.TileEntity.ToWorldPos().ToVector3(), __instance.Cone.transform.forward) > 0f)
            {
                if (_target == ___currentEntityTarget)
                {
                    ___currentEntityTarget = null;
                }
                __result = true;
                return false;
            }
            if (!_target.IsAlive())
            {
                __result = true;
                return false;
            }
            // These entity kinds are never targeted, regardless of turret settings.
            if (_target is EntitySupplyCrate || _target is EntityTurret || _target is EntityDrone)
            {
                __result = true;
                return false;
            }
            if (_target is EntityVehicle)
            {
                // An empty vehicle is ignored. An occupied one is judged by its main attached
                // entity, so all later checks apply to that entity instead of the vehicle.
                Entity attachedMainEntity = (_target as EntityVehicle).AttachedMainEntity;
                if (attachedMainEntity == null)
                {
                    __result = true;
                    return false;
                }
                _target = attachedMainEntity;
            }
            if (_target is EntityZombieSDX && !__instance.TileEntity.TargetZombies)
            {
                __result = true;
                return false;
            }
            PersistentPlayerList persistentPlayerList = GameManager.Instance.GetPersistentPlayerList();
            // playerData is the turret owner's record. It stays null if there is no persistent
            // player list or no record for the owner, and then the faction check at the end is
            // skipped.
            PersistentPlayerData playerData = persistentPlayerList?.GetPlayerData(__instance.TileEntity.GetOwner());
            if (_target is EntityPlayer)
            {
                bool isOwner = false;
                bool isAlly = false;
                EnumPlayerKillingMode killingMode = (EnumPlayerKillingMode)GamePrefs.GetInt(EnumGamePrefs.PlayerKillingMode);
                // The target is the owner when its entity maps to a persistent player whose
                // primary id the tile entity accepts as owner.
                if (persistentPlayerList != null && persistentPlayerList.EntityToPlayerMap.ContainsKey(_target.entityId) && __instance.TileEntity.IsOwner(persistentPlayerList.EntityToPlayerMap[_target.entityId].PrimaryId))
                {
                    isOwner = true;
                }
                // Ally means the owner's ACL contains the target's primary id. Owners are never
                // also counted as allies.
                if (!isOwner && playerData != null && persistentPlayerList.EntityToPlayerMap.ContainsKey(_target.entityId))
                {
                    PersistentPlayerData persistentPlayerData = persistentPlayerList.EntityToPlayerMap[_target.entityId];
                    if (playerData.ACL != null && persistentPlayerData != null && playerData.ACL.Contains(persistentPlayerData.PrimaryId))
                    {
                        isAlly = true;
                    }
                }
                // With player killing disabled, every player is ignored before the turret's own
                // settings are consulted.
                if (killingMode == EnumPlayerKillingMode.NoKilling)
                {
                    __result = true;
                    return false;
                }
                if (isOwner && !__instance.TileEntity.TargetSelf)
                {
                    __result = true;
                    return false;
                }
                // Allies are shot only if the turret allows allies and the mode is KillEveryone or
                // KillAlliesOnly. For example, TargetAllies with KillStrangersOnly still ignores
                // them.
                if (isAlly && (!__instance.TileEntity.TargetAllies || (killingMode != EnumPlayerKillingMode.KillEveryone && killingMode != EnumPlayerKillingMode.KillAlliesOnly)))
                {
                    __result = true;
                    return false;
                }
                // Strangers need both TargetStrangers and a mode of KillStrangersOnly or
                // KillEveryone. For example, a stranger under KillAlliesOnly is ignored.
                if (!isOwner && !isAlly && (!__instance.TileEntity.TargetStrangers || (killingMode != EnumPlayerKillingMode.KillStrangersOnly && killingMode != EnumPlayerKillingMode.KillEveryone)))
                {
                    __result = true;
                    return false;
                }
            }

            if (playerData != null)
            {
                // When the owner is in the world, the faction standing between owner and target
                // decides the result. Otherwise the Faction properties of the turret block and the
                // target's entity class are compared, with an empty string where either is
                // missing.
                EntityPlayer playerEntity = (EntityPlayer)GameManager.Instance.World.GetEntity(playerData.EntityId);
                if (playerEntity != null)
                {
                    __result = !RebirthUtilities.VerifyFactionStanding(playerEntity, (EntityAlive)_target, false, false);
                }
                else
                {
                    string maySource = "";
                    string mayTarget = "";

                    if (__instance.TileEntity.blockValue.Block.Properties.Values.ContainsKey("Faction"))
                    {
                        maySource = __instance.TileEntity.blockValue.Block.Properties.Values["Faction"];
                    }

                    if (_target.EntityClass.Properties.Values.ContainsKey("Faction"))
                    {
                        mayTarget = _target.EntityClass.Properties.Values["Faction"];
                    }
                    __result = !RebirthUtilities.VerifyFactionStandingDetails(maySource, mayTarget, false);
                }
            }

            // If no branch set it, __result keeps the false set at the start, so the target is
            // engaged.
            return false;
        }
    }
}
