/*
 * A Harmony prefix replaces EntityMoveHelper.UpdateMoveHelper and returns false on every path, so
 * the original never runs. Each call steers the entity one tick toward moveToPos, or toward
 * tempMoveToPos while a detour is blocked. It turns the yaw, picks a forward speed factor and
 * applies motion. It then runs a periodic stuck check and a periodic obstacle check, and last
 * decides whether to jump. Early exits come first, so stopped, root-motion, stunned or digging
 * entities never reach the steering code, and every counter kept between ticks lives on the helper
 * instance.
 */
using GamePath;
using HarmonyLib;
using UnityEngine;

namespace Harmony.EntityMoveHelperPatches
{
    [
        HarmonyPatch( typeof( EntityMoveHelper ) ),
        HarmonyPatch( "UpdateMoveHelper" )
    ]
    public class UpdateMoveHelperPatch
    {
        public static bool Prefix(EntityMoveHelper __instance)
        {
            if (!__instance.IsActive)
            {
                return false;
            }
            // expiryTicks is spent at one per call, and when it runs out the move is stopped.
            if (--__instance.expiryTicks <= 0)
            {
                __instance.StopMove();
                return false;
            }

            __instance.ccHeight = __instance.entity.m_characterController.GetHeight();
            __instance.ccRadius = __instance.entity.m_characterController.GetRadius();

            Vector3 position = __instance.entity.position;
            Vector3 pos = __instance.moveToPos;
            // A detour ends as soon as the helper is no longer blocked; while it is blocked,
            // steering uses tempMoveToPos instead of moveToPos.
            if (__instance.isTempMove)
            {
                if (!__instance.IsBlocked)
                {
                    __instance.isTempMove = false;
                    __instance.ResetStuckCheck();
                }
                else
                {
                    pos = __instance.tempMoveToPos;
                }
            }

            bool isJumping = __instance.entity.Jumping;
            // isInAirJumping counts jumping or swimming as able to move off the ground.
            // isInAirJumping2 is a jump outside water: it locks yaw to jumpYaw, snaps moveToDir
            // and ends the tick before the stuck, obstacle and jump checks.
            bool isInAirJumping = __instance.entity.Jumping || __instance.entity.isSwimming;
            bool isInAirJumping2 = __instance.entity.Jumping && !__instance.entity.isSwimming;

            // dirX, dirY and dirZ point to pos, which may be the detour, while the moveDir values
            // below always point to moveToPos. Both measure height from 0.05 above the entity's
            // position.
            float dirX = pos.x - position.x;
            float dirZ = pos.z - position.z;
            float sqDist = dirX * dirX + dirZ * dirZ;
            float dirY = pos.y - (position.y + 0.05f);

            bool inElevator = __instance.entity.IsInElevator();
            __instance.isClimb = false;
            // Climbing needs the target within 0.33 horizontally (0.1089 is 0.33 squared) and more
            // than 0.1 above. Otherwise the move ends on arrival within 0.02 horizontally (0.0004
            // is 0.02 squared) and 0.25 vertically, but never during a detour.
            if (inElevator && __instance.entity.bCanClimbLadders && sqDist < 0.1089f && dirY > 0.1f && !isJumping)
            {
                __instance.isClimb = true;
            }
            else if (sqDist <= 0.0004f && Utils.FastAbs(dirY) < 0.25f && !__instance.isTempMove)
            {
                __instance.StopMove();
                return false;
            }

            AvatarController avatarController = __instance.entity.emodel.avatarController;
            // While root motion is forced, forward is set to full and the stuck, detour and
            // blocked state are cleared.
            if (avatarController.IsRootMotionForced())
            {
                __instance.entity.SetMoveForwardWithModifiers(__instance.moveSpeed, 1f);
                __instance.ResetStuckCheck();
                __instance.ClearTempMove();
                __instance.ClearBlocked();
                return false;
            }

            // To move, the entity must be on the ground, jumping, swimming, digging or running a
            // motion animation. It must also not be sleeping or waking, have limbs, have a stun
            // that allows moving, have no active ragdoll and have no preempted locomotion.
            // Otherwise it halts for this tick.
            if (!((__instance.entity.onGround || isInAirJumping || __instance.isDigging || avatarController.IsAnimationWithMotionRunning()) &&
                  !__instance.entity.sleepingOrWakingUp && __instance.entity.bodyDamage.HasLimbs &&
                  EnumEntityStunTypeExtensions.CanMove(__instance.entity.bodyDamage.CurrentStun) && !__instance.entity.emodel.IsRagdollActive) ||
                avatarController.IsLocomotionPreempted())
            {
                __instance.entity.SetMoveForward(0f);
                __instance.ResetStuckCheck();
                __instance.ClearBlocked();
                return false;
            }

            float moveDirX = __instance.moveToPos.x - position.x;
            float moveDirZ = __instance.moveToPos.z - position.z;
            float moveSqDist = moveDirX * moveDirX + moveDirZ * moveDirZ;
            float moveDirY = __instance.moveToPos.y - (position.y + 0.05f);
            // A target more than 1.1 below and within 0.1 horizontally (0.01 is 0.1 squared)
            // starts digging while the entity is on the ground; while digging, DigUpdate owns the
            // tick.
            if (moveDirY < -1.1f && moveSqDist <= 0.01f && !isInAirJumping2 && __instance.entity.onGround)
            {
                __instance.DigStart(20);
            }
            if (__instance.isDigging)
            {
                __instance.DigUpdate();
                return false;
            }

            // Atan2(x, z) times degrees per radian gives a yaw with 0 along +Z. moveToDir turns
            // toward it by at most 13 degrees per call, except during a jump on land, where it
            // snaps.
            float moveToDirNew = Mathf.Atan2(moveDirX, moveDirZ) * 57.29578f;
            __instance.moveToDir = !isInAirJumping2 ? Mathf.MoveTowardsAngle(__instance.moveToDir, moveToDirNew, 13f) : moveToDirNew;
            __instance.entity.emodel.ClearLookAt();

            if (__instance.hasNextPos || moveSqDist >= 0.02250000089406967)
            {
                // 9999 means no new yaw this tick, and the test against 9000 below filters it out.
                // Yaw is only sought when there is a next node or the target is at least 0.15 away
                // (0.0225 is 0.15 squared).
                float targetYawNew = 9999f;
                if (isInAirJumping2)
                {
                    targetYawNew = __instance.jumpYaw;
                }
                else
                {
                    float dirXTemp = moveDirX;
                    float dirZTemp = moveDirZ;
                    // Within 1.5 of the current node (2.25 is 1.5 squared), the aim lies between
                    // the nodes. At 0.75 away, lerpPercent is 0.5, halfway from nextMoveToPos to
                    // moveToPos; at 0 it aims wholly at the next node, so the turn starts before
                    // arrival.
                    if (__instance.hasNextPos && moveSqDist <= 2.25)
                    {
                        float lerpPercent = Mathf.Sqrt(moveSqDist) / 1.5f;
                        dirXTemp = Mathf.Lerp(__instance.nextMoveToPos.x, __instance.moveToPos.x, lerpPercent) - position.x;
                        dirZTemp = Mathf.Lerp(__instance.nextMoveToPos.z, __instance.moveToPos.z, lerpPercent) - position.z;
                    }

                    if (__instance.focusTicks > 0)
                    {
                        __instance.focusTicks--;
                        dirXTemp = __instance.focusPos.x - position.x;
                        dirZTemp = __instance.focusPos.z - position.z;
                    }

                    // A heading shorter than 0.01 gives no yaw, since its angle would not be
                    // reliable.
                    if (dirXTemp * dirXTemp + dirZTemp * dirZTemp > 0.0001f)
                    {
                        targetYawNew = Mathf.Atan2(dirXTemp, dirZTemp) * 57.29578f;
                    }
                }

                if (targetYawNew < 9000.0d)
                {
                    __instance.entity.SeekYaw(targetYawNew, 0f, 30f);
                }
            }

            float moveAngleAbs = Mathf.Abs(Mathf.DeltaAngle(moveToDirNew, __instance.moveToDir));
            float moveFwdNew = 1f;
            if (__instance.IsUnreachableAbove && !__instance.entity.IsRunning)
            {
                moveFwdNew = 1.3f;
            }

            // Lag beyond 15 degrees cuts speed by (lag - 15) / 30, capped at 0.8. A lag of 30
            // gives 1 - 0.5 = 0.5, and any lag of 39 degrees or more leaves 0.2 of the speed.
            float moveAngleAbs2 = moveAngleAbs - 15f;
            if (moveAngleAbs2 > 0.0)
            {
                moveFwdNew *= 1f - Utils.FastMin(moveAngleAbs2 / 30f, 0.8f);
            }

            // The blocked and focus caps apply only while speed is above 0.5. The elevator and
            // pain cases below override whatever came before, so a hit entity with pain resistance
            // under 1 moves at 0.1.
            if (moveFwdNew > 0.5f)
            {
                if (__instance.BlockedTime > 0.1f)
                {
                    moveFwdNew = 0.5f;
                }
                if (__instance.focusTicks > 0)
                {
                    moveFwdNew = 0.45f;
                }
            }
            if (inElevator && !__instance.entity.onGround)
            {
                moveFwdNew = 0.5f;
            }
            if (__instance.entity.hasBeenAttackedTime > 0 && __instance.entity.painResistPercent < 1.0)
            {
                moveFwdNew = 0.1f;
            }

            // On the final approach, within 0.6 (0.36 is 0.6 squared) with no next node, speed
            // scales by distance / 0.6 with a floor of 0.1. At 0.3 away, a speed of 1 becomes 0.5.
            if (!__instance.hasNextPos && !__instance.isTempMove && !isJumping && sqDist < 0.36000001430511475 && moveFwdNew > 0.1f)
            {
                float moveFwdNew2 = (float)(moveFwdNew * (double)Mathf.Sqrt(sqDist) / 0.6000000238418579);
                if (moveFwdNew2 < 0.1f)
                {
                    moveFwdNew2 = 0.1f;
                }

                moveFwdNew = moveFwdNew2;
            }

            bool isBreakingBlocks = __instance.entity.IsBreakingBlocks;
            // Breaking blocks overrides every earlier speed with a crawl of 0.03.
            if (isBreakingBlocks)
            {
                moveFwdNew = 0.03f;
            }

            __instance.entity.SetMoveForwardWithModifiers(__instance.moveSpeed, moveFwdNew, __instance.isClimb);
            if (moveFwdNew > 0)
            {
                float dirX2 = dirX;
                float dirZ2 = dirZ;
                // By default, motion pushes straight at pos and is limited to 0.02 per unit of
                // speed factor; a detour always keeps this raw direction.
                float maxMotion = 0.02f * moveFwdNew;
                float maxUpdown = 1f;
                if (!__instance.isTempMove)
                {
                    if (__instance.entity.entityType == EntityType.Animal)
                    {
                        __instance.entity.AddMotion(__instance.moveToDir, (float)(__instance.entity.speedForward * (double)moveFwdNew * 40.0 * 0.019999999552965164));
                    }

                    // A side step turns the heading by SideStepAngle with fixed motion limits. It
                    // also pulls moveToPos 0.01 toward the entity each tick, which moves the
                    // target itself.
                    if (__instance.SideStepAngle != 0.0)
                    {
                        double dirRad = (__instance.moveToDir + __instance.SideStepAngle) * 0.017453292519943295;
                        dirX2 = Mathf.Sin((float)dirRad);
                        dirZ2 = Mathf.Cos((float)dirRad);
                        maxMotion = 0.025f;
                        maxUpdown = 0.06f;
                        __instance.moveToPos = Vector3.MoveTowards(__instance.moveToPos, position, 0.010000001f);
                    }
                    else if (sqDist > 0.42249995470046997)
                    {
                        // Beyond 0.65 (0.4225 is 0.65 squared), the turn-limited moveToDir heading
                        // is used instead of the raw vector.
                        double dirRad = __instance.moveToDir * 0.017453292519943295;
                        dirX2 = Mathf.Sin((float)dirRad);
                        dirZ2 = Mathf.Cos((float)dirRad);
                    }
                }

                __instance.entity.MakeMotionMoveToward(dirX2, dirZ2, maxMotion, maxUpdown);

                // In an elevator, motion is replaced by the full 3D direction times 0.1 *
                // moveSpeed^0.4, scaled by 0.7 going up and 1.4 going down. With moveSpeed 1 and
                // climbing, the magnitude is 0.07.
                if (inElevator)
                {
                    Vector3 motionNew = new Vector3(dirX, dirY, dirZ).normalized;
                    float motionFactor = Mathf.Pow(__instance.moveSpeed, 0.4f);
                    if (dirY > 0.1f)
                    {
                        motionFactor *= 0.7f;
                    }
                    else if (dirY < -0.1f)
                    {
                        motionFactor *= 1.4f;
                    }

                    __instance.entity.motion = motionNew * (motionFactor * 0.1f);
                }
            }

            if (isInAirJumping2)
            {
                return false;
            }

            if (__instance.entity.isSwimming && __instance.entity.swimStrokeRate.x > 0.0)
            {
                // The stroke delay is 20 divided by a random rate from swimStrokeRate, plus 3, so
                // a rate of 2 gives 10 + 3 = 13 ticks.
                __instance.swimStrokeDelayTicks--;
                if (__instance.swimStrokeDelayTicks <= 0)
                {
                    __instance.swimStrokeDelayTicks = (int)(20.0 / __instance.random.RandomRange(__instance.entity.swimStrokeRate.x, __instance.entity.swimStrokeRate.y));
                    __instance.StartSwimStroke();
                    __instance.swimStrokeDelayTicks += 3;
                }
            }

            // The stuck counter resets while breaking blocks, when the heading lags by more than
            // 60 degrees, or when the speed is zero. Otherwise, every seventh moving call compares
            // the 3D distance to pos with the remembered moveToDistance.
            if (isBreakingBlocks || moveAngleAbs > 60.0 || moveFwdNew == 0.0)
            {
                __instance.moveToTicks = 0;
            }
            else if (++__instance.moveToTicks > 6)
            {
                __instance.moveToTicks = 0;
                float newdist = Mathf.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
                float distmove = __instance.moveToDistance - newdist;
                // Gaining less than 0.021 counts as a failure. Drifting more than 0.01 farther
                // also re-bases the remembered distance, so later progress is measured from there.
                if (distmove < 0.020999999716877937)
                {
                    if (distmove < -0.009999999776482582)
                    {
                        __instance.moveToDistance = newdist;
                    }

                    // From the third failure on, a target more than 1.1 below and within 0.8 (0.64
                    // is 0.8 squared) gets a 60% chance to dig. Otherwise, a blocked area leads
                    // 70% of the time to DamageScale 6 and a 40-tick pause in obstacle checks, and
                    // 30% of the time to a jump of 0.5 to 0.9.
                    if (++__instance.moveToFailCnt >= 3)
                    {
                        bool isInAirJumping3 = moveDirY < -1.1f && moveSqDist <= 0.64000004529953;
                        if (isInAirJumping3 && __instance.entity.onGround && __instance.random.RandomFloat < 0.6000000238418579)
                        {
                            __instance.DigStart(80);
                            return false;
                        }

                        __instance.CheckAreaBlocked();
                        if (__instance.IsBlocked)
                        {
                            if (__instance.random.RandomFloat < 0.699999988079071)
                            {
                                __instance.DamageScale = 6f;
                                __instance.obstacleCheckTickDelay = 40;
                                return false;
                            }

                            __instance.StartJump(bJumpToTarget: false, (float)(0.5 + __instance.random.RandomFloat * 0.4000000059604645), 1.3f);
                            return false;
                        }

                        if (isInAirJumping3)
                        {
                            return false;
                        }

                        // If nothing above applied, half the time the entity attacks, with the
                        // down phase following only when the first Attack call returns true; the
                        // other half it jumps with 0.7 to 1.5.
                        if (__instance.random.RandomFloat > 0.5)
                        {
                            if (!__instance.entity.Attack(bDown: false))
                            {
                                return false;
                            }

                            __instance.entity.Attack(bDown: true);
                        }
                        else
                        {
                            __instance.StartJump(bJumpToTarget: false, (float)(0.699999988079071 + __instance.random.RandomFloat * 0.800000011920929), 1.4f);
                        }

                        return false;
                    }
                }
                else
                {
                    // Real progress re-bases the distance, and progress of 0.07 or more clears the
                    // failure count.
                    __instance.moveToDistance = newdist;
                    if (distmove >= 0.07000000029802322)
                    {
                        __instance.moveToFailCnt = 0;
                    }
                }
            }

            // In the air, outside water, elevators and climbing, with the target more than 0.5
            // away vertically, blocked state is cleared instead of checked. Otherwise obstacles
            // are rechecked each time the tick delay runs out, after the blocked state is reset.
            if (!__instance.entity.onGround && !__instance.entity.isSwimming && !inElevator && !__instance.isClimb && (moveDirY < -0.5 || moveDirY > 0.5))
            {
                __instance.BlockedTime = 0f;
                __instance.BlockedEntity = null;
            }
            else if (--__instance.obstacleCheckTickDelay <= 0)
            {
                __instance.obstacleCheckTickDelay = 4;
                __instance.IsBlocked = false;
                __instance.BlockedEntity = null;
                __instance.blockedDistSq = float.MaxValue;
                if (__instance.isClimb)
                {
                    __instance.CheckBlockedUp(position);
                }
                else if (moveAngleAbs < 10.0)
                {
                    // Entity and world blocking are checked only when the heading lags by less
                    // than 10 degrees. A nonzero side step found for a blocked path clears the
                    // blocked state, so the side step moves the entity instead.
                    __instance.CheckEntityBlocked(position, __instance.moveToPos);
                    __instance.CheckWorldBlocked();
                    __instance.SideStepAngle = 0f;
                    if (!__instance.IsUnreachableAbove && __instance.hasNextPos && (__instance.IsBlocked || (bool)__instance.BlockedEntity))
                    {
                        __instance.SideStepAngle = __instance.CalcObstacleSideStep();
                        if (__instance.SideStepAngle != 0.0)
                        {
                            __instance.isTempMove = false;
                            __instance.BlockedEntity = null;
                            __instance.IsBlocked = false;
                        }
                    }

                    if ((bool)__instance.BlockedEntity)
                    {
                        // An entity blocker is handled when there is no world block or when it is
                        // nearer than the world block. 10% of the time the helper jumps over it at
                        // 0.8 of its height, but only if that entity is itself blocked; otherwise
                        // the helper pushes it.
                        if (!__instance.IsBlocked || __instance.blockedEntityDistSq < (double)__instance.blockedDistSq)
                        {
                            __instance.moveToTicks = 0;
                            if (__instance.random.RandomFloat < 0.10000000149011612)
                            {
                                if (__instance.BlockedEntity.moveHelper != null && __instance.BlockedEntity.moveHelper.IsBlocked)
                                {
                                    __instance.StartJump(bJumpToTarget: false, 0.7f, __instance.BlockedEntity.height * 0.8f);
                                }
                            }
                            else
                            {
                                __instance.Push(__instance.BlockedEntity);
                            }
                        }
                    }
                    else if ((__instance.IsBlocked || !__instance.hasNextPos) && moveDirY < -1.5 && moveSqDist >= 2.25 && __instance.entity.onGround)
                    {
                        // A drop of more than 1.5 at least 1.5 away horizontally is dug toward
                        // only if it is steep. A ratio of moveDirY / length below -0.86 means more
                        // than about 59 degrees below horizontal.
                        float lengthNew = Mathf.Sqrt(moveSqDist + moveDirY * moveDirY) + 0.001f;
                        if (moveDirY / lengthNew < -0.8600000143051147)
                        {
                            __instance.DigStart(160);
                        }
                    }
                }
            }

            // BlockedTime grows by 0.05 per blocked tick, which the 0.1 and 0.15 thresholds
            // compare against.
            if (__instance.IsBlocked)
            {
                __instance.BlockedTime += 0.05f;
            }
            else
            {
                __instance.BlockedTime = 0f;
            }

            if (!__instance.entity.CanEntityJump() || __instance.isClimb || isInAirJumping)
            {
                return false;
            }

            // A jump velocity of 0 means no jump; jumpHeight stays at 0.9 unless a side jump sets
            // it.
            float jumpYVelocity = 0f;
            float jumpHeight = 0.9f;
            float jumpHeightEz = 0f;

            if (__instance.entity is EntityZombieSDX entityZombie)
            {                
                // A zombie able to jump over 1 must first find a gap. It scans upward while its
                // own column stays air and counts consecutive air blocks in the hit block's
                // column, needing flMaxJumpSize of them in a row.
                if (entityZombie.flMaxJumpHeight > 1f)
                {                    
                    bool flag = false;
                    if (__instance.HitInfo != null)
                    {
                        int num = 0;
                        for (int num2 = 0; num2 < (int)entityZombie.flMaxJumpHeight + (int)entityZombie.flMaxJumpSize; num2++)
                        {
                            // With flMaxJumpHeight 3 and flMaxJumpSize 2, up to 5 levels are
                            // scanned. A column that is solid at levels 0 and 1 and air at 2 and 3
                            // reaches a count of 2 at level 3.
                            Vector3i _blockPos = __instance.HitInfo.hit.blockPos;
                            Vector3i zero = Vector3i.zero;
                            zero.x = (int)entityZombie.position.x;
                            zero.z = (int)entityZombie.position.z;
                            zero.y = (int)entityZombie.position.y + num2;
                            _blockPos.y = (int)entityZombie.position.y + num2;
                            BlockValue block = entityZombie.world.GetBlock(_blockPos);

                            if (!entityZombie.world.GetBlock(zero).isair)
                            {
                                break;
                            }

                            if (block.isair)
                            {
                                num++;
                                if (num == (int)entityZombie.flMaxJumpSize)
                                {                                    
                                    jumpHeightEz = num2;
                                    break;
                                }
                            }
                            else
                            {
                                num = 0;
                            }
                        }

                        if (num >= (int)entityZombie.flMaxJumpSize)
                        {
                            flag = true;
                        }
                        
                        // With no gap, or no hit info, the tick ends without a jump.
                        if (!flag)
                        {
                            jumpYVelocity = 0f;
                            return false;
                        }
                        
                        // Velocity is 0.55 to 0.85 when blocked for more than 0.15. Otherwise it
                        // is 0.02, with a 10% chance, for a target more than 1.5 above and within
                        // 0.2 (0.04 is 0.2 squared).
                        if (__instance.BlockedTime > 0.15f)
                        {
                            jumpYVelocity = 0.55f + __instance.random.RandomFloat * 0.3f;
                        }
                        else if (moveDirY > 1.5f && moveSqDist <= 0.040000003f && __instance.random.RandomFloat < 0.1f)
                        {
                            jumpYVelocity = 0.02f;
                        }
                    }
                    else
                    {
                        jumpYVelocity = 0f;
                        return false;
                    }
                }
                else if (__instance.BlockedTime > 0.15f && __instance.blockedHeight < entityZombie.flMaxJumpHeight)
                {
                    // Lower jumpers need the obstacle to be lower than flMaxJumpHeight; other
                    // entities need it lower than 1.
                    jumpYVelocity = 0.55f + __instance.random.RandomFloat * 0.3f;
                }
                else if (moveDirY > 1.5f && moveSqDist <= 0.040000003f && __instance.random.RandomFloat < 0.1f)
                {
                    jumpYVelocity = 0.02f;
                }
                
            }
            else if (__instance.BlockedTime > 0.15000000596046448 && __instance.blockedHeight < 1.0)
            {
                jumpYVelocity = (float)(0.550000011920929 + __instance.random.RandomFloat * 0.30000001192092896);
            }
            else if (moveDirY > 1.5 && moveSqDist <= 0.04000000283122063 && __instance.random.RandomFloat < 0.10000000149011612)
            {
                jumpYVelocity = 0.02f;
            }

            // A side jump over a gap needs the heading within 25 degrees and at most one node
            // left. The ray starts 0.2 ahead and 0.4 up, shifted by Origin.position, and finding
            // no ground within 2.2 counts as a gap.
            if (__instance.IsUnreachableSideJump && moveAngleAbs < 25.0)
            {
                PathEntity path = __instance.entity.navigator.getPath();
                if (path == null || path.NodeCountRemaining() <= 1)
                {
                    Vector3 origin = __instance.entity.position + __instance.entity.GetForwardVector() * 0.2f;
                    origin.y += 0.4f;

                    if (!Physics.Raycast(origin - Origin.position, Vector3.down, out RaycastHit hitInfo, 3.4f, 1082195968) || hitInfo.distance > 2.2f)
                    {
                        jumpYVelocity = __instance.entity.jumpMaxDistance;
                        jumpHeight = __instance.UnreachablePos.y - __instance.entity.position.y;
                    }
                }
            }
            
            if (jumpYVelocity <= 0.0)
            {
                return false;
            }

            // The jump needs headroom: the block 2.35 above the position must not block movement,
            // otherwise no jump is made.
            Vector3i blockPos2 = new Vector3i(Utils.Fastfloor(position.x), Utils.Fastfloor(position.y + 2.35f),
                Utils.Fastfloor(position.z));
            BlockValue block2 = __instance.entity.world.GetBlock(blockPos2);
            if (!block2.Block.IsMovementBlocked(__instance.entity.world, blockPos2, block2, BlockFace.None))
            {
                // An EntityNPCRebirth with air overhead that is not blocked cancels the side jump
                // instead of jumping.
                if (__instance.entity is EntityNPCRebirth && block2.Block.GetBlockName() == "air" && !__instance.IsBlocked)
                {
                    __instance.IsUnreachableSideJump = false;
                    return false;
                }
                
                __instance.StartJump(true, jumpYVelocity, jumpHeight);
                // A side jump raises UnreachablePercent by 0.1 and sets the destroy-area flag.
                if (__instance.IsUnreachableSideJump)
                {
                    __instance.UnreachablePercent += 0.1f;
                    __instance.IsDestroyAreaTryUnreachable = true;
                }
            }

            // The side-jump request is cleared every time this point is reached, whether or not a
            // jump was made.
            __instance.IsUnreachableSideJump = false;


            return false;
        }
    }
}
