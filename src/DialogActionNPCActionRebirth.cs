/*
 * Applies the order picked in the local player's dialog to the NPC being talked to. The dialog ID,
 * lowercased, selects one of four orders: stay, follow, guard or pickup. Stay and guard pin the
 * NPC to a point, stop its movement and combat, set its CurrentOrder cvar to 2 and remove it from
 * the player's companions. Follow clears the point, sets CurrentOrder to 1 and adds the NPC back
 * as a companion. Pickup turns the NPC into an inventory item and despawns it. After stay, follow
 * or guard, two of the player's cvars decide which control buffs the NPC carries.
 */
using System.Collections.Generic;
using UnityEngine;
public class DialogActionNPCActionRebirth : BaseDialogAction
{
    public override void PerformAction(EntityPlayer player)
    {
        // The respondent comes from the local player's dialog UI, not from a parameter, so this
        // action acts on whoever that UI is currently talking to.
        LocalPlayerUI playerLocaluserInterface = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
        if (!string.IsNullOrEmpty(ID))
        {
            // The respondent must be an EntityNPCRebirth, because this direct cast throws for any
            // other entity type; the null check below only covers having no respondent.
            EntityNPCRebirth traderNPC = (EntityNPCRebirth)playerLocaluserInterface.xui.Dialog.Respondent;
            if (traderNPC != null)
            {
                if (!string.IsNullOrEmpty(ID))
                {
                    // Only stay, follow and guard set this flag, so pickup and any unknown ID skip
                    // the buff sync at the end.
                    bool statsChanged = false;
                    // Lowercasing makes the match case-insensitive, so an ID such as "Stay" also
                    // matches.
                    if (ID.ToLower() == "stay")
                    {
                        if (ConnectionManager.Instance.IsClient)
                        {
                            // The second id names the anchor entity. Stay passes the NPC's own id,
                            // while guard passes the player's id, which matches the two host
                            // branches.
                            ConnectionManager.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageSetGuardPositionRebirth>().Setup(traderNPC.entityId, traderNPC.entityId), false);
                        }
                        else
                        {
                            // On the host the point is set directly. The look target lies just
                            // ahead of where the NPC currently faces, so it keeps its current
                            // heading.
                            traderNPC.guardPosition = traderNPC.position;
                            traderNPC.bWillRespawn = true;
                            traderNPC.guardLookPosition = traderNPC.position + traderNPC.GetLookVector();
                        }
                        // Clearing the targets, motion, path and speeds makes the NPC halt at once
                        // instead of finishing a chase or walk. The null-conditional calls allow
                        // for an NPC without a navigator or move helper.
                        traderNPC.SetRevengeTarget(null); // clear attack target variables etc.
                        traderNPC.attackTarget = null;
                        traderNPC.motion = new Vector3(0f, 0f, 0f);
                        traderNPC.navigator?.clearPath();
                        traderNPC.moveHelper?.Stop();
                        traderNPC.speedForward = (traderNPC.speedStrafe = 0f);
                        // CurrentOrder 2 is shared by stay and guard, and follow uses 1.
                        // DialogRequirementHasCurrentOrder reads this same cvar.
                        traderNPC.Buffs.SetCustomVar("CurrentOrder", 2, true);
                        traderNPC.Buffs.SetCustomVar("onMission", 0f, true);
                        statsChanged = true;
                        // The hire record stores the order with position and rotation as strings,
                        // so it keeps the spot the NPC was left at.
                        RebirthManager.UpdateHireInfo(traderNPC.entityId, "order", "stay", traderNPC.position.ToString(), traderNPC.rotation.ToString(), -1);
                        // Follow reverses this through LeaderUtils.AddCompanion.
                        player.Companions.Remove(traderNPC);
                    }

                    else if (ID.ToLower() == "follow")
                    {
                        traderNPC.SetRevengeTarget(null); // clear attack target variables etc.
                        traderNPC.attackTarget = null;
                        // A zero vector clears any earlier stay or guard point, so the follower is
                        // not pulled back to it.
                        traderNPC.guardPosition = new Vector3(0f, 0f, 0f);
                        traderNPC.motion = new Vector3(0f, 0f, 0f);
                        traderNPC.navigator?.clearPath();
                        traderNPC.moveHelper?.Stop();
                        traderNPC.speedForward = (traderNPC.speedStrafe = 0f);
                        traderNPC.HideNPC(false); // force NPC render by default if in path protect mode to avoid being hidden during follow due to streaming distances
                        traderNPC.Buffs.SetCustomVar("CurrentOrder", 1, true);
                        traderNPC.Buffs.SetCustomVar("onMission", 0f, true);
                        traderNPC.Buffs.RemoveBuff("ZalroDexBuffPauseAttack", true);
                        statsChanged = true;
                        // Empty position and rotation strings are passed because a follower has no
                        // fixed spot to record.
                        RebirthManager.UpdateHireInfo(traderNPC.entityId, "order", "follow", "", "", -1);
                        traderNPC.LeaderUtils.AddCompanion();
                    }

                    else if (ID.ToLower() == "guard")
                    {
                        if (ConnectionManager.Instance.IsClient)
                        {
                            ConnectionManager.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageSetGuardPositionRebirth>().Setup(traderNPC.entityId, player.entityId), false);
                        }
                        else
                        {
                            // Guard anchors on the player rather than the NPC. The NPC is posted
                            // at the centred position of the player's spot and looks where the
                            // player is looking.
                            traderNPC.guardPosition = RebirthUtilities.CenterPosition(player.position);
                            traderNPC.bWillRespawn = true;
                            traderNPC.guardLookPosition = player.position + player.GetLookVector();
                        }
                        traderNPC.SetRevengeTarget(null); // clear attack target variables etc.
                        traderNPC.attackTarget = null;
                        traderNPC.motion = new Vector3(0f, 0f, 0f);
                        traderNPC.navigator?.clearPath();
                        traderNPC.moveHelper?.Stop();
                        traderNPC.speedForward = (traderNPC.speedStrafe = 0f);
                        traderNPC.Buffs.SetCustomVar("CurrentOrder", 2, true);
                        traderNPC.Buffs.SetCustomVar("onMission", 0f, true);
                        statsChanged = true;
                        RebirthManager.UpdateHireInfo(traderNPC.entityId, "order", "guard", player.position.ToString(), player.rotation.ToString(), -1);
                        player.Companions.Remove(traderNPC);
                    }

                    else if (ID.ToLower() == "pickup")
                    {
                        // Pickup needs the player's UI inventory, and without it the action ends
                        // before anything changes.
                        var pInv = playerLocaluserInterface.xui.PlayerInventory;
                        if (pInv == null)
                            return;
                        // The NPC is fetched again from the world by id, so nothing happens if it
                        // no longer exists there.
                        EntityNPCRebirth entity = GameManager.Instance.World.GetEntity(traderNPC.entityId) as EntityNPCRebirth;
                        if (entity != null)
                        {
                            // hopefully preventing other block types
                            if (entity.EntityClass.Properties.Values.ContainsKey("SpawnBlock"))
                            {
                                // The item name is built from the NPC class's SpawnBlock property;
                                // for example, SpawnBlock "Bob" gives
                                // "ZalroDexSpawnCubeBob_PickedUp".
                                string item1 = "ZalroDexSpawnCube" + entity.EntityClass.Properties.Values["SpawnBlock"] + "_PickedUp";

                                ItemValue itemValue = ItemClass.GetItem(item1);
                                if (itemValue != null)
                                {
                                    // The stack's item value is derived from the NPC itself
                                    // through GetItemValue, rather than being a plain copy of the
                                    // class item.
                                    ItemValue itemValue2 = entity.GetItemValue(itemValue);
                                    ItemStack itemStack = new ItemStack(itemValue2, 1);
                                    // Three places are tried in turn: the UI inventory, then the
                                    // player's inventory, then the bag. If all three refuse, the
                                    // method returns and the NPC stays in the world.
                                    if (!pInv.AddItem(itemStack))
                                    {
                                        if (!player.inventory.AddItem(itemStack))
                                        {
                                            if (!player.bag.AddItem(itemStack))
                                            {
                                                return; // they have no inventory space
                                            }
                                        }
                                    }
                                    // Collection and despawn run only after the item has been
                                    // placed, so a full inventory never loses the NPC.
                                    RebirthUtilities.CollectEntityServer(entity.entityId, player.entityId);
                                    RebirthUtilities.DespawnEntity(entity);
                                }
                            }
                        }

                    }

                    if (statsChanged)
                    {
                        float varNPCModMode;
                        float varNPCModStopAttacking;
                        varNPCModMode = player.Buffs.GetCustomVar("varNPCModMode", 0);
                        varNPCModStopAttacking = player.Buffs.GetCustomVar("varNPCModStopAttacking", 0);
                        // Mode 0 adds the full-control buff and any other value removes it.
                        // Stop-attacking adds its buff only at exactly 1 and removes it otherwise.
                        // A duration of -1 is passed, as in the other buff calls here.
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
                    }

                }
            }
        }
    }
}
