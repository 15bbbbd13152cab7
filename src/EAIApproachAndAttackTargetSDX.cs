/*
 * Runs an entity's chase-and-attack behaviour: pick a target, path toward it, strike it when in
 * weapon range, or eat it if it is a dead non-zombie. CanExecute picks the target and matches it
 * against the classes configured in SetData. Start then resets the per-chase state. Update runs
 * each call until Continue fails, and Reset tidies up afterwards. A chase timer can make the
 * entity give up and walk back to ChaseReturnLocation. GetMoveToLocation and GetTargetXZDistanceSq
 * both predict the target's position from a smoothed velocity that Update keeps.
 */
using System.Collections.Generic;
using UnityEngine;

public class EAIApproachAndAttackTargetSDX : EAIApproachAndAttackTarget
{
    /// <summary>
    /// One configured target class and how long the entity may chase it before giving up; a chase
    /// time of zero means it never gives up.
    /// </summary>
    private struct TargetClass
    {
        public System.Type type;
        public float maxChaseTime;
    }

    /// <summary>
    /// Chase time used for sleepers instead of the configured one, both at Start and when a hit
    /// resets the timer.
    /// </summary>
    private const float cSleeperChaseTime = 90f;
    /// <summary>
    /// Filled by SetData and scanned in order by CanExecute; the first entry whose type matches
    /// wins.
    /// </summary>
    private List<TargetClass> targetClasses;
    private float maxChaseTime;
    private bool hasHome;
    private bool isGoingHome;
    /// <summary>
    /// Counts down by 0.05 per Update while chasing; reaching zero starts the walk home.
    /// </summary>
    private float homeTimeout;
    /// <summary>
    /// Hides the base class field, so the base class's own code does not see this value.
    /// </summary>
    private new EntityAlive entityTarget;
    private Vector3 entityTargetPos;
    /// <summary>
    /// Smoothed per-update movement of the target, used to lead it when measuring distance and
    /// choosing a path goal.
    /// </summary>
    private Vector3 entityTargetVel;
    /// <summary>
    /// Update calls left before the next attack or eating sound; decremented once per Update.
    /// </summary>
    private int attackTimeout;
    /// <summary>
    /// Update calls left before a new path is requested; zero or less allows a request on the next
    /// check.
    /// </summary>
    private int pathCounter;
    private bool isTargetToEat;
    private bool isEating;
    private EAIBlockingTargetTask blockTargetTask;
    /// <summary>
    /// While above zero, Update only keeps facing the target as long as the relocation path is
    /// still live.
    /// </summary>
    private int relocateTicks;

    public override void Init(EntityAlive _theEntity)
    {
        base.Init(_theEntity);
        MutexBits = 3;
        executeDelay = 0.1f;
    }

    public override void SetData(DictionarySave<string, string> data)
    {
        // Parses "class" as alternating name and chase-time entries, so "A,30,B" gives A a 30
        // chase time and B zero because it has no partner. A name that EntityFactory cannot
        // resolve is stored with a null type, and CanExecute skips it.
        base.SetData(data);
        targetClasses = new List<TargetClass>();
        string str;
        if (data.TryGetValue("class", out str))
        {
            string[] classes = str.Split(',');
            for (int i = 0; i < classes.Length; i += 2)
            {
                TargetClass tc = default(TargetClass);
                tc.type = EntityFactory.GetEntityType(classes[i]);
                tc.maxChaseTime = 0f;
                if (i + 1 < classes.Length)
                {
                    tc.maxChaseTime = StringParsers.ParseFloat(classes[i + 1]);
                }
                targetClasses.Add(tc);
            }
        }
    }

    public override bool CanExecute()
    {
        // When RebirthUtilities.canAttack returns true this task does not run.
        if (RebirthUtilities.canAttack(theEntity))
        {
            return false;
        }

        // A revenge target takes priority over any nearby player.
        if (theEntity.GetRevengeTarget())
        {
            entityTarget = theEntity.GetRevengeTarget();
        }
        else
        {
            EntityPlayer player = null;
            // 40000 is a squared limit, so only players within 200 units horizontally and
            // vertically are considered; the loop keeps the nearest living, spawned, non-spectator
            // one.
            float num1 = 40000f;
            float num2 = float.MaxValue;
            for (int index = this.theEntity.world.Players.list.Count - 1; index >= 0; --index)
            {
                EntityPlayer entityPlayer = this.theEntity.world.Players.list[index];
                if (!entityPlayer.IsDead() && entityPlayer.Spawned && !entityPlayer.IsSpectator)
                {
                    float sqrMagnitude = entityPlayer.GetDistanceSq(this.theEntity.position);
                    if (sqrMagnitude < num2 && sqrMagnitude <= num1)
                    {
                        num2 = sqrMagnitude;
                        player = entityPlayer;
                    }
                }
            }
            if (player)
            {
                theEntity.SetAttackTarget(player,200);
                entityTarget = player;
            }
            else
            {
                // With no player near, the entity keeps whatever attack target it already had.
                entityTarget = theEntity.GetAttackTarget();
            }
        }
        if (!entityTarget)
        {
            return false;
        }
        System.Type type = entityTarget.GetType();
        // The target's runtime type must derive from a configured type; with no matching class, or
        // an empty list, the task does not start.
        for (int i = 0; i < targetClasses.Count; i++)
        {
            TargetClass tc = targetClasses[i];
            if (tc.type != null && tc.type.IsAssignableFrom(type))
            {
                maxChaseTime = tc.maxChaseTime;
                return true;
            }
        }
        return false;
    }

    public override void Start()
    {
        entityTargetPos = entityTarget.position;
        entityTargetVel = Vector3.zero;
        // Dead zombies are never eaten; any other dead target puts the task into eating mode.
        isTargetToEat = entityTarget.IsDead() && !(entityTarget is EntityZombie);
        isEating = false;
        theEntity.IsEating = false;
        // A zero chase time leaves hasHome false, so the give-up logic in Update never runs.
        homeTimeout = theEntity.IsSleeper ? cSleeperChaseTime : maxChaseTime;
        hasHome = homeTimeout > 0f;
        isGoingHome = false;
        // Vector3.zero marks "no return point", so an existing return point from an earlier chase
        // is kept rather than overwritten.
        if (theEntity.ChaseReturnLocation == Vector3.zero)
        {
            theEntity.ChaseReturnLocation = theEntity.IsSleeper ? theEntity.SleeperSpawnPosition : theEntity.position;
        }
        pathCounter = 0;
        relocateTicks = 0;

        // Eating paths straight to the corpse with no stand-off distance; attack paths are left to
        // Update.
        if (isTargetToEat)
        {
            Vector3 toLoc = GetMoveToLocation(0f);
            theEntity.FindPath(toLoc, theEntity.GetMoveSpeedAggro(), true, this);
        }
        attackTimeout = 5;
    }

    public override bool Continue()
    {
        if (RebirthUtilities.canAttack(theEntity))
        {
            return false;
        }
        EntityAlive at = theEntity.GetAttackTarget();
        // When heading home, the task continues only while nothing is targeted and the return
        // point is still set; Update clears it on arrival, which ends the task.
        if (isGoingHome)
            return !at && theEntity.ChaseReturnLocation != Vector3.zero;
        // Ends the task when the target changes, and also when a live target dies or a corpse
        // revives, since the eating mode chosen at Start no longer fits.
        return at && at == entityTarget && at.IsDead() == isTargetToEat;
    }

    public override void Reset()
    {
        theEntity.IsEating = false;
        theEntity.navigator.clearPath();
        if (blockTargetTask != null)
        {
            // Turns off the blocking-target task that Update enables on give-up, so it only runs
            // during the walk home.
            blockTargetTask.canExecute = false;
        }
    }

    public override void Update()
    {
        // The give-up and homing logic applies only to live targets with a nonzero chase time.
        if (hasHome && !isTargetToEat)
        {
            if (isGoingHome)
            {
                Vector3 v = theEntity.ChaseReturnLocation - theEntity.position;
                float x = v.y;
                v.y = 0f;
                // Arrived when within 0.4 horizontally (0.16 squared) and under 2 vertically; the
                // entity is snapped onto the exact spot, keeping its own height.
                if (v.sqrMagnitude <= 0.16000001f && Utils.FastAbs(x) < 2f)
                {
                    Vector3 p = theEntity.ChaseReturnLocation;
                    p.y = theEntity.position.y;
                    theEntity.SetPosition(p);
                    theEntity.ChaseReturnLocation = Vector3.zero;
                    if (theEntity.IsSleeper)
                    {
                        theEntity.ResumeSleeperPose();
                    }
                    return;
                }
                // Reads the old counter, then stores it minus one, so a path is requested when the
                // old value was zero or less. After a request it waits 60 calls, at 0.8 times the
                // aggro speed.
                int pathCounter = this.pathCounter;
                this.pathCounter = pathCounter - 1;
                if (pathCounter <= 0 && !GamePath.PathFinderThread.Instance.IsCalculatingPath(theEntity.entityId))
                {
                    this.pathCounter = 60;
                    float wsp = theEntity.GetMoveSpeedAggro()*0.8f;
                    theEntity.FindPath(theEntity.ChaseReturnLocation, wsp, true, this);
                }
                return;
            }
            // For example a sleeper starts at 90, so it gives up after 1800 Update calls without
            // landing or taking a hit.
            homeTimeout -= 0.05f;
            if (homeTimeout <= 0f)
            {
                if (blockTargetTask == null)
                {
                    // Only the first blocking-target task in the manager's list is used, and it is
                    // cached for later calls.
                    List<EAIBlockingTargetTask> targetTasks = manager.GetTargetTasks<EAIBlockingTargetTask>();
                    if (targetTasks != null)
                    {
                        blockTargetTask = targetTasks[0];
                    }
                }
                if (blockTargetTask != null)
                {
                    blockTargetTask.canExecute = true;
                }
                // Clearing the attack target is what lets Continue keep running in going-home
                // mode.
                theEntity.attackTarget = null;
                theEntity.SetLookPosition(Vector3.zero);
                theEntity.PlayGiveUpSound();
                pathCounter = 0;
                isGoingHome = true;
                return;
            }
        }

        // Refills a missing target from the nearest player within the same 200-unit limit; unlike
        // CanExecute, spectators are not excluded.
        if (!entityTarget)
        {
            EntityPlayer player = null;
            float num1 = 40000f;
            float num2 = float.MaxValue;
            for (int index = this.theEntity.world.Players.list.Count - 1; index >= 0; --index)
            {
                EntityPlayer entityPlayer = this.theEntity.world.Players.list[index];
                if (!entityPlayer.IsDead() && entityPlayer.Spawned)
                {
                    float sqrMagnitude = entityPlayer.GetDistanceSq(this.theEntity.position);
                    if (sqrMagnitude < num2 && sqrMagnitude <= num1)
                    {
                        num2 = sqrMagnitude;
                        player = entityPlayer;
                    }
                }
            }
            if (player)
            {
                theEntity.SetAttackTarget(player,120);
                entityTarget = player;
            }
            if (!entityTarget)
            {
                return;
            }
        }

        // During a relocation, the normal chase is suspended until the path finishes or 46 calls
        // pass.
        if (relocateTicks > 0)
        {
            if (!theEntity.navigator.noPathAndNotPlanningOne())
            {
                relocateTicks--;
                theEntity.moveHelper.SetFocusPos(entityTarget.position);
                return;
            }
            relocateTicks = 0;
        }

        Vector3 tpos = entityTarget.position;
        Vector3 delta = tpos - entityTargetPos;
        // Jumps of one unit or more, such as a teleport, are ignored. Otherwise the new step is
        // blended 30 percent into the old velocity: from rest, a 0.5 step gives 0.15.
        if (delta.sqrMagnitude < 1f)
        {
            entityTargetVel = entityTargetVel*0.7f + delta*0.3f;
        }
        entityTargetPos = tpos;

        attackTimeout--;
        if (isEating)
        {
            if (theEntity.bodyDamage.HasLimbs)
            {
                theEntity.RotateTo(tpos.x, tpos.y, tpos.z, 30f, 30f);
            }

            // While eating, the sound plays right away (attackTimeout was set to 0), then again
            // after 60 plus GetRandom(20) calls.
            if (attackTimeout <= 0)
            {
                theEntity.PlayOneShot("eat_player");
                attackTimeout = 60 + GetRandom(20);
            }
        }
        else {

            theEntity.moveHelper.CalcIfUnreachablePos();

            ItemAction action = theEntity.inventory.holdingItem.Actions[0];
            float reqDist = 1.095f;
            // For attacks the stand-off is the weapon range minus 0.35, but at least 0.5; a range
            // of 1.5 gives 1.15.
            if (!isTargetToEat)
                reqDist = action != null ? Utils.FastMax(0.5f, action.Range - 0.35f) : 0.5f;
            float reqDistSq = reqDist*reqDist;
            // Leads the target by a random 1 to 11 updates of predicted motion, so the distance
            // test varies a little each call.
            float mpt = 1f + RandomFloat*10f;
            float distSq = GetTargetXZDistanceSq(mpt);
            float yDist = tpos.y - theEntity.position.y;
            float distY = Utils.FastAbs(yDist);
            bool inReqDist = distSq <= reqDistSq && distY < 1f;
            // new path if needed
            if (!inReqDist && !isTargetToEat)
            {
                if (!GamePath.PathFinderThread.Instance.IsCalculatingPath(theEntity.entityId))
                {
                    // A path with two or fewer nodes left forces an immediate new request, so the
                    // goal keeps up with a moving target.
                    GamePath.PathEntity path = theEntity.navigator.getPath();
                    if (path != null && path.NodeCountRemaining() <= 2)
                    {
                        this.pathCounter = 0;
                    }
                }
                int pathCounter = this.pathCounter;
                this.pathCounter = pathCounter - 1;
                if (pathCounter <= 0 && !GamePath.PathFinderThread.Instance.IsCalculatingPath(theEntity.entityId))
                {
                    this.pathCounter = 6 + GetRandom(10);
                    Vector3 moveToLoc = GetMoveToLocation(reqDist);
                    theEntity.FindPath(moveToLoc, theEntity.GetMoveSpeedAggro(), true, this);
                }
            }

            // While climbing, the entity neither looks, moves directly, nor attacks.
            if (theEntity.Climbing)
            {
                return;
            }

            bool see = theEntity.CanSee(entityTarget);
            theEntity.SetLookPosition(theEntity.IsBreakingBlocks ? Vector3.zero : entityTarget.getHeadPosition());

            if (!inReqDist)
            {
                // With no path and the target less than 2.1 above, it steers straight at the goal
                // instead of waiting for the pathfinder.
                if (theEntity.navigator.noPathAndNotPlanningOne() && yDist < 2.1f)
                {
                    Vector3 moveToLoc = GetMoveToLocation(reqDist);
                    theEntity.moveHelper.SetMoveTo(moveToLoc, true);
                }
            }
            else {
                theEntity.navigator.clearPath();
                theEntity.moveHelper.Stop();
                pathCounter = 0;
            }

            // The hit range (range minus 0.1, vertical under 1.25) is wider than the stand-off
            // range. With a range of 1.5 the entity stops at 1.15 and can strike out to 1.4.
            float reqDist2 = isTargetToEat ? 1.095f : (action != null ? action.Range - 0.1f : 0f);
            float reqDistSq2 = reqDist2 * reqDist2;
            bool inReqDist2 = distSq <= reqDistSq2 && distY < 1.25f;
            if (!inReqDist2)
            {
                return;
            }
            theEntity.IsBreakingBlocks = false;
            theEntity.IsBreakingDoors = false;

            if (theEntity.bodyDamage.HasLimbs)
            {
                theEntity.RotateTo(tpos.x, tpos.y, tpos.z, 30f, 30f);
            }

            // attack or eat
            if (isTargetToEat)
            {
                isEating = true;
                theEntity.IsEating = true;
                attackTimeout = 0;
            }
            else {
                // A hit either way resets the chase timer and turns off the blocking task. The
                // damage markers are cleared so one hit is counted once.
                if (theEntity.GetDamagedTarget() == entityTarget ||
                    (entityTarget != null && entityTarget.GetDamagedTarget() == theEntity))
                {
                    homeTimeout = theEntity.IsSleeper ? cSleeperChaseTime : maxChaseTime;
                    if (blockTargetTask != null)
                    {
                        blockTargetTask.canExecute = false;
                    }
                    theEntity.ClearDamagedTarget();
                    if (entityTarget)
                    {
                        entityTarget.ClearDamagedTarget();
                    }
                }
                if (attackTimeout > 0)
                {
                    return;
                }
                // With group circling on, a swing is made only when the attacker reported now is
                // the target itself or the entity the target rides. Otherwise the entity waits,
                // and if another attacker is reported it repositions to the side.
                if (manager.groupCircle > 0f)
                {
                    Entity attacker = theEntity.GetTargetIfAttackedNow();
                    if (attacker != entityTarget &&
                        (!entityTarget.AttachedToEntity || entityTarget.AttachedToEntity != attacker))
                    {
                        if (attacker != null)
                        {
                            relocateTicks = 46;
                            // The side spot is reqDist2 + 1.1 from the target, along the line
                            // toward this entity, turned 18 to 46 degrees left or right.
                            Vector3 v = (theEntity.position - tpos).normalized;
                            v *= reqDist2 + 1.1f;
                            float r = RandomFloat * 28f + 18f;
                            if (RandomFloat < 0.5f)
                            {
                                r = -r;
                            }
                            v = Quaternion.Euler(0f, r, 0f) * v;
                            Vector3 relocPos = tpos + v;
                            theEntity.FindPath(relocPos, theEntity.GetMoveSpeedAggro(), true, this);
                        }
                        return;
                    }
                }
                theEntity.SleeperSupressLivingSounds = false;
                // The attack timeout is reset only when Attack(false) succeeds, and only then is
                // Attack(true) called.
                if (theEntity.Attack(false))
                {
                    attackTimeout = theEntity.GetAttackTimeoutTicks();
                    theEntity.Attack(true);
                }
            }
        }
    }

    /// <summary>
    /// Horizontal squared distance between both entities after estimatedTicks of predicted motion.
    /// Corpses are measured at the pelvis, which is shifted by Origin.position into entity
    /// coordinates.
    /// </summary>
    private float GetTargetXZDistanceSq(float estimatedTicks)
    {
        Vector3 targetPos = entityTarget.position;
        targetPos += entityTargetVel*estimatedTicks;
        if (isTargetToEat)
        {
            EModelBase em = entityTarget.emodel;
            if (em && em.bipedPelvisTransform)
            {
                targetPos = em.bipedPelvisTransform.position + Origin.position;
            }
        }
        Vector3 sub = theEntity.position + theEntity.motion*estimatedTicks - targetPos;
        sub.y = 0;
        return sub.sqrMagnitude;
    }

    /// <summary>
    /// Picks where to path to: the target's position led by six updates of velocity (or the
    /// corpse's pelvis), then moved onto a supporting block.
    /// </summary>
    private Vector3 GetMoveToLocation(float maxDist)
    {
        Vector3 pos = entityTarget.position;
        pos += entityTargetVel*6f;
        if (isTargetToEat)
        {
            EModelBase em = entityTarget.emodel;
            if (em && em.bipedPelvisTransform)
            {
                pos = em.bipedPelvisTransform.position + Origin.position;
            }
        }
        pos = entityTarget.world.FindSupportingBlockPos(pos);
        // Within 3 units, a positive maxDist makes the goal a point maxDist short of the target on
        // the line toward this entity, instead of the target itself.
        if (maxDist > 0f)
        {
            Vector3 ownPos = new Vector3(theEntity.position.x, pos.y, theEntity.position.z);
            Vector3 targetVec = pos-ownPos;
            float targetDist = targetVec.magnitude;
            if (targetDist < 3f)
            {
                // Already close enough: stay put, unless the target is over 3 below or 1.5 above,
                // in which case head for it.
                if (targetDist <= maxDist)
                {
                    float yDist = pos.y - theEntity.position.y;
                    if (yDist < -3f || yDist > 1.5f)
                    {
                        return pos;
                    }
                    return ownPos;
                }
                // For example, at 2.5 away with maxDist 1.15, the goal becomes the spot 1.15 from
                // the target.
                targetVec *= maxDist/targetDist;
                Vector3 moveToPos = pos - targetVec;
                moveToPos.y += 0.51f;
                Vector3i ipos = World.worldToBlockPos(moveToPos);
                BlockValue block = entityTarget.world.GetBlock(ipos);
                Block b = block.Block;
                // A goal inside a block with a nonzero PathType is replaced by the target
                // position.
                if (b.PathType > 0)
                {
                    // do not move on the block
                    return pos;
                }
                RaycastHit hitInfo;
                // Drops the goal onto ground found within 1.02 below. The point is shifted by
                // Origin.position for the physics query and shifted back afterwards.
                if (Physics.Raycast(moveToPos - Origin.position, Vector3.down, out hitInfo, 1.02f, 1082195968))
                {
                    moveToPos.y = hitInfo.point.y + Origin.position.y;
                    return moveToPos;
                }
                // Without ground below, an elevator block keeps the goal at the target's height.
                // Any other block falls through to the target position.
                if (b.IsElevator(block.rotation))
                {
                    moveToPos.y = pos.y;
                    return moveToPos;
                }
            }
        }
        return pos;
    }

    /// <summary>
    /// Debug summary of the target name, whether it is seen, the path state, the mode flags, the
    /// distance, the hit range and the remaining chase time.
    /// </summary>
    public override string ToString()
    {
        ItemAction action = theEntity.inventory.holdingItem.Actions[0];
        float reqDist = action != null ? action.Range - 0.1f : 0f;
        float distSq = GetTargetXZDistanceSq(0f);
        return string.Format("{0}, {1}{2}{3}{4}{5} dist {6} rng {7} timeout {8}", base.ToString(),
            entityTarget ? entityTarget.EntityName : "",
            theEntity.CanSee(entityTarget) ? "(see)" : "",
            theEntity.navigator.noPathAndNotPlanningOne() ? "(-path)" : theEntity.navigator.noPath() ?  "(!path)" : "",
            isTargetToEat ? "(eat)" : "",
            isGoingHome ? "(home)" : "",
            Mathf.Sqrt(distSq).ToCultureInvariantString("0.000"),
            reqDist.ToCultureInvariantString("0.000"),
            homeTimeout.ToCultureInvariantString("0.00"));
    }

}
