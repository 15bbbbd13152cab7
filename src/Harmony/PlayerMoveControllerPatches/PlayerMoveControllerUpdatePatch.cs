/*
 * Replaces the local player's per-frame input update with a Harmony prefix that does all of the
 * work itself and returns false, so the original Update is skipped; only in the world editor does
 * it return true and let the original run. Each frame it checks UI windows, game state, ragdoll
 * and death, then turns run, crouch, jump and look input from the mouse or a controller into
 * rotation and movement on movementInput, or moves a detached camera directly. It then casts a
 * physics ray for items and entity bodies and a voxel ray for blocks and entities, keeps the
 * nearer hit in the player's HitInfo, and builds the interaction prompt for blocks, dropped items,
 * stuck projectiles, chickens, NPCs, traders, turrets and lootable entities. The locals filled
 * while building the prompt are the same targets that an Activate press acts on later in the
 * frame. Last come the primary and secondary item actions, dropping, toolbelt slot selection with
 * a delayed switch, radial menus, and vehicle headlight and horn.
 */
using Audio;
using HarmonyLib;
using InControl;
using System;
using UnityEngine;
using Platform;
using System.Xml.Linq;
using System.Linq;

namespace Harmony.PlayerMoveControllerPatches
{
    [HarmonyPatch(typeof(PlayerMoveController))]
    [HarmonyPatch("Update")]
    public partial class PlayerMoveControllerUpdatePatch
    {
        /// <summary>
        /// Harmony prefix on PlayerMoveController.Update. Returning false skips the game's own
        /// Update, so this body is the whole update for the frame; returning true (editor only)
        /// runs the original instead. __instance is the patched controller, and its fields carry
        /// state such as run toggles, look acceleration, aim-assist slowdown, prompt text and
        /// pending slot switches from one frame to the next.
        /// </summary>
        private static bool Prefix(ref PlayerMoveController __instance)
        {
            // In the world editor the prefix does nothing and the original Update runs unchanged.
            if (__instance.entityPlayerLocal.world.IsEditor())
                return true;

            // ------ Check for PC game actions like inventory, map, stats
            bool actionsUsed = CheckPlayerActions(__instance, __instance.playerUI, __instance.entityPlayerLocal);

            // canControl is false whenever a cursor window or modal window is open, or when
            // neither the on-foot nor the vehicle action set is enabled. It is combined with
            // bCanControlOverride below to decide whether movement stops.
            bool canControl = !__instance.playerUI.windowManager.IsCursorWindowOpen() && !__instance.playerUI.windowManager.IsModalWindowOpen() && (__instance.playerInput.Enabled || __instance.playerInput.VehicleActions.Enabled);

            #region Drone Camera Patch

            // While DroneManager.Debug_LocalControl is set the player is treated as having no
            // control, so the same input does not also move the player.
            if (DroneManager.Debug_LocalControl)
                canControl = false;
            #endregion

            // ------ If AI controlling local player
            if (__instance.playerAutoPilotControllor is not null && __instance.playerAutoPilotControllor.IsEnabled())
                __instance.playerAutoPilotControllor.Update();
            // ------ if Player control is disabled via system/window then stop interaction prompt
            if (!(__instance.bCanControlOverride && canControl) && GamePrefs.GetInt(EnumGamePrefs.SelectionOperationMode) == 0)
            {
                // When control is lost and SelectionOperationMode is 0, the prompt is cleared and
                // the cached label emptied. An emptied cache also means the comparison near the
                // end sees a change and sends the text again once control returns.
                XUiC_InteractionPrompt.SetText(__instance.playerUI, string.Empty);
                __instance.strTextLabelPointingTo = string.Empty;
            }
            // Movement stops before the game has started and whenever GameState is not 1; input is
            // only processed in the remaining case.
            if (!__instance.gameManager.gameStateManager.IsGameStarted())
                __instance.stopMoving();
            else if (GameStats.GetInt(EnumGameStats.GameState) != 1)
                __instance.stopMoving();
            else
            {
                // canceling of the modal window is delayed until releasing the button
                if (__instance.entityPlayerLocal.PlayerUI.windowManager.IsModalWindowOpen())
                {
                    // Cancel pressed while a modal window is open only latches IsGUICancelPressed.
                    // After the modal closes, the flag follows the live state of the Cancel
                    // binding, so it stays true until the button is released, and run, crouch,
                    // jump, primary and secondary input are ignored until then.
                    if (!__instance.IsGUICancelPressed && __instance.playerInput.PermanentActions.Cancel.WasPressed)
                        __instance.IsGUICancelPressed = true;
                }
                else if (__instance.IsGUICancelPressed)
                    __instance.IsGUICancelPressed = __instance.playerInput.PermanentActions.Cancel.GetBindingOfType(__instance.playerInput.ActiveDevice.DeviceClass == InputDeviceClass.Controller).GetState(__instance.playerInput.ActiveDevice);
                // Respawn and debug keys are handled every started frame, before the ragdoll and
                // death checks.
                __instance.updateRespawn();
                __instance.updateDebugKeys();
                // drawChunkMode 1 draws chunk boundaries only; 2 also draws chunk densities; 0
                // draws neither.
                if (__instance.drawChunkMode > 0)
                {
                    __instance.DrawChunkBoundary();
                    if (__instance.drawChunkMode == 2)
                        __instance.DrawChunkDensities();
                }
                // ------ if ragdoll is active
                if (__instance.entityPlayerLocal.emodel.IsRagdollActive)
                    __instance.stopMoving();
                // ------ if player is dead
                else if (__instance.entityPlayerLocal.IsDead())
                {
                    // Ragdoll only stops movement and a dead player only loses the prompt; in both
                    // cases the movement, raycast and interaction work below is skipped for the
                    // frame.
                    XUiC_InteractionPrompt.SetText(__instance.playerUI, (string)null);
                    __instance.strTextLabelPointingTo = string.Empty;
                }
                else
                {
                    // flag2 records whether the scroll wheel has already been used this frame.
                    // Later users (camera distance, held item, drop, toolbelt radial) check it so
                    // one scroll step is spent once.
                    bool flag2 = false;
                    float num1 = __instance.playerInput.Scroll.Value;
                    // Scroll from a device binding only counts while aiming and is quartered
                    // there. Example: a scroll value of 1 while aiming gives 1 × 0.25 × 0.25 =
                    // 0.0625 after the next line, while mouse scroll of 1 gives 0.25; a controller
                    // scroll without aiming gives 0.
                    if (__instance.playerInput.LastInputType == BindingSourceType.DeviceBindingSource)
                    {
                        if (!__instance.entityPlayerLocal.AimingGun)
                            num1 = 0.0f;
                        else
                            num1 *= 0.25f;
                    }
                    float _zoomWheel = num1 * 0.25f;
                    // Magnitudes under 0.001 count as no scroll, so tiny residual values do not
                    // step zoom, camera distance or the held item.
                    if ((double)Mathf.Abs(_zoomWheel) < 1.0 / 1000.0)
                        _zoomWheel = 0.0f;
                    // ------ block selection boxes & tools
                    __instance.gameManager.GetActiveBlockTool().CheckKeys(__instance.entityPlayerLocal.inventory.holdingItemData, __instance.entityPlayerLocal.HitInfo, __instance.playerInput);
                    // In edit mode or with an active block selection, the selection box manager
                    // handles its keys and the wheel first, then the active block tool's
                    // ConsumeScrollWheel result decides whether the wheel is marked as used.
                    if (__instance.gameManager.IsEditMode() || BlockToolSelection.Instance.SelectionActive)
                    {
                        SelectionBoxManager.Instance.CheckKeys(__instance.gameManager, __instance.playerInput, __instance.entityPlayerLocal.HitInfo);
                        if (!flag2)
                            SelectionBoxManager.Instance.ConsumeScrollWheel(_zoomWheel, __instance.playerInput);
                        // flag2 is overwritten with the block tool's answer, so the selection box
                        // call above does not itself mark the wheel as used.
                        flag2 = __instance.gameManager.GetActiveBlockTool().ConsumeScrollWheel(__instance.entityPlayerLocal.inventory.holdingItemData, _zoomWheel, __instance.playerInput);
                    }

                    // ------ if player is forbidden to move
                    if (!(__instance.bCanControlOverride && canControl) && GamePrefs.GetInt(EnumGamePrefs.SelectionOperationMode) == 0)
                    {
                        // Same test as the prompt clearing above. With no control and
                        // SelectionOperationMode 0 the player stops, and the whole movement,
                        // raycast, prompt and item-action section below is skipped for this frame.
                        __instance.stopMoving();
                    }
                    #region Player Movement
                    else
                    {
                        // Records whether the last input came from a device binding; this flag
                        // later chooses which rotation scaling is applied.
                        __instance.entityPlayerLocal.movementInput.lastInputController = __instance.playerInput.LastInputType == BindingSourceType.DeviceBindingSource;
                        // lookVec is the look direction and toAdd the per-axis sensitivity;
                        // rotation adds their product, so both are assigned on every path before
                        // use.
                        Vector2 lookVec;
                        Vector2 toAdd;

                        // Run, crouch and jump are read only while Cancel is not latched and
                        // either outside edit mode or in SelectionOperationMode 0; otherwise those
                        // movementInput fields keep their previous values.
                        if (!__instance.IsGUICancelPressed && (!__instance.gameManager.IsEditMode() || GamePrefs.GetInt(EnumGamePrefs.SelectionOperationMode) == 0))
                        {
                            bool controlKeyPressed = InputUtils.ControlKeyPressed;
                            // In a vehicle, Turbo and the vehicle forward action take the place of
                            // Run and MoveForward, so the same run-toggle logic serves both.
                            PlayerAction runAction = __instance.playerInput.VehicleActions.Enabled ? __instance.playerInput.VehicleActions.Turbo : __instance.playerInput.Run;
                            PlayerAction forwardAction = __instance.playerInput.VehicleActions.Enabled ? __instance.playerInput.VehicleActions.MoveForward : __instance.playerInput.MoveForward;
                            // Pressing run starts running at once, stops aiming and resets the
                            // hold timer; what happens on release depends on how long the button
                            // was held.
                            if (runAction.WasPressed)
                            {
                                __instance.runInputTime = 0f;
                                __instance.entityPlayerLocal.movementInput.running = true;
                                __instance.entityPlayerLocal.AimingGun = false;
                                __instance.runPressedWhileActive = true;
                            }
                            else if (runAction.WasReleased && __instance.runPressedWhileActive)
                            {
                                // Held longer than 0.2 s counts as hold-to-run, so release stops
                                // running. A shorter tap turns an active toggle off, or turns the
                                // toggle on when forward is held or sprint lock is set, otherwise
                                // stops. Example: a 0.1 s tap while holding forward sets
                                // runToggleActive and running stays true after release.
                                if (__instance.runInputTime > 0.2f)
                                {
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                    __instance.runToggleActive = false;
                                }
                                else if (__instance.runToggleActive)
                                {
                                    __instance.runToggleActive = false;
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                }
                                else if (forwardAction.IsPressed || __instance.sprintLockEnabled)
                                {
                                    __instance.runToggleActive = true;
                                }
                                else
                                {
                                    __instance.runToggleActive = false;
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                }
                                // Cleared so the next release is only acted on after a new press
                                // has been seen here.
                                __instance.runPressedWhileActive = false;
                            }
                            // runInputTime grows by scaled frame time while the button is held and
                            // is reset to zero on each press, giving the hold length tested on
                            // release.
                            if (runAction.IsPressed)
                                __instance.runInputTime += Time.deltaTime;
                            // While toggled on, running ends when stamina reaches zero, when
                            // forward is released, or when run is released with customRunToggle
                            // off; sprint lock blocks all three exits. In every other frame
                            // running is forced true.
                            if (__instance.runToggleActive)
                            {
                                if (__instance.entityPlayerLocal.Stamina <= 0f && !__instance.sprintLockEnabled)
                                {
                                    __instance.runToggleActive = false;
                                    __instance.runPressedWhileActive = false;
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                }
                                else if (forwardAction.WasReleased && !__instance.sprintLockEnabled)
                                {
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                    __instance.runToggleActive = false;
                                    __instance.runPressedWhileActive = false;
                                }
                                else if (runAction.WasReleased && !__instance.sprintLockEnabled && !RebirthVariables.customRunToggle)
                                {
                                    __instance.entityPlayerLocal.movementInput.running = false;
                                    __instance.runToggleActive = false;
                                    __instance.runPressedWhileActive = false;
                                }
                                else
                                    __instance.entityPlayerLocal.movementInput.running = true;
                            }
                            // Crouch counts unless the game is in edit mode and the control key is
                            // held.
                            __instance.entityPlayerLocal.movementInput.down = __instance.playerInput.Crouch.IsPressed && !(__instance.gameManager.IsEditMode() & controlKeyPressed);
                            __instance.entityPlayerLocal.movementInput.jump = __instance.playerInput.Jump.IsPressed;
                            // Running and aiming cannot both be on; running wins and aiming is
                            // turned off.
                            if (__instance.entityPlayerLocal.movementInput.running && __instance.entityPlayerLocal.AimingGun)
                                __instance.entityPlayerLocal.AimingGun = false;
                        }
                        // Toggle crouch is read outside the Cancel gate above, but never in edit
                        // mode or fly mode.
                        __instance.entityPlayerLocal.movementInput.downToggle = !__instance.gameManager.IsEditMode() && !__instance.entityPlayerLocal.IsFlyMode.Value && __instance.playerInput.ToggleCrouch.WasPressed;
                        // The god-mode and teleport alternates only fire with the debug menu
                        // enabled and both debug controller buttons held.
                        if (GamePrefs.GetBool(EnumGamePrefs.DebugMenuEnabled) && __instance.playerInput.PermanentActions.DebugControllerLeft.IsPressed && __instance.playerInput.PermanentActions.DebugControllerRight.IsPressed)
                        {
                            if (__instance.playerInput.GodAlternate.WasPressed)
                                __instance.toggleGodMode.Invoke();
                            if (__instance.playerInput.TeleportAlternate.WasPressed)
                                __instance.teleportPlayer.Invoke();
                        }
                        // The god-mode speed modifier steps by 0.1 and is kept between 0.1 and 3.
                        // Example: increasing from 2.95 gives min(3, 3.05) = 3; decreasing from
                        // 0.15 gives max(0.1, 0.05) = 0.1.
                        if (__instance.playerInput.DecSpeed.WasPressed)
                            __instance.entityPlayerLocal.GodModeSpeedModifier = Utils.FastMax(0.1f, __instance.entityPlayerLocal.GodModeSpeedModifier - 0.1f);
                        if (__instance.playerInput.IncSpeed.WasPressed)
                            __instance.entityPlayerLocal.GodModeSpeedModifier = Utils.FastMin(3f, __instance.entityPlayerLocal.GodModeSpeedModifier + 0.1f);

                        #region Look Input
                        // Any look source other than the mouse takes the controller path with
                        // acceleration, zoom scaling, aim-assist slowdown and camera snap; the
                        // mouse path below averages raw axes over two frames instead.
                        if (__instance.playerInput.Look.LastInputType != BindingSourceType.MouseBindingSource)
                        {
                            // On this path down is overwritten: it is true only in fly mode while
                            // toggle crouch is held, replacing the crouch value set above.
                            __instance.entityPlayerLocal.movementInput.down = __instance.entityPlayerLocal.IsFlyMode.Value && __instance.playerInput.ToggleCrouch.IsPressed;
                            float lookMagnitude;
                            if (__instance.playerInput.VehicleActions.Enabled)
                            {
                                lookVec.x = __instance.playerInput.VehicleActions.Look.X;
                                // The vertical axis is multiplied by invertController, so a value
                                // of -1 flips vertical look; the same applies on the on-foot
                                // branch.
                                lookVec.y = __instance.playerInput.VehicleActions.Look.Y * __instance.invertController;
                                lookMagnitude = __instance.playerInput.VehicleActions.Look.Vector.magnitude;
                            }
                            else
                            {
                                lookVec.x = __instance.playerInput.Look.X;
                                lookVec.y = __instance.playerInput.Look.Y * __instance.invertController;
                                lookMagnitude = __instance.playerInput.Look.Vector.magnitude;
                            }
                            // Look acceleration rises toward the current stick magnitude at
                            // lookAccelerationRate per unscaled second and drops to 0 when the
                            // stick is released; a rate of 0 or less fixes it at 1. Example: rate
                            // 2, full stick and 0.1 s frames add 0.2 per frame and reach the 1.0
                            // cap after five frames.
                            __instance.currentLookAcceleration = __instance.lookAccelerationRate > 0f
                                ? (lookMagnitude <= 0f ? 0f : Mathf.Clamp(__instance.currentLookAcceleration + __instance.lookAccelerationRate * lookMagnitude * Time.unscaledDeltaTime, 0f, lookMagnitude))
                                : 1f;
                            // Aiming sensitivity is applied in preference to vehicle sensitivity
                            // when both could apply.
                            Vector2 sensitivity = __instance.controllerLookSensitivity;
                            if (__instance.entityPlayerLocal.AimingGun)
                                sensitivity *= __instance.controllerZoomSensitivity;
                            else if (__instance.playerInput.VehicleActions.Enabled)
                                sensitivity *= __instance.controllerVehicleSensitivity;
                            // The acceleration value is shaped by lookAccelerationCurve before it
                            // scales the sensitivity, so the curve defines how look speed builds
                            // up.
                            toAdd = sensitivity * __instance.lookAccelerationCurve.Evaluate(__instance.currentLookAcceleration);
                            if (__instance.entityPlayerLocal.AimingGun)
                            {
                                // While aiming, look speed scales with field of view: (fov − 10) /
                                // (default fov − 10) is mapped onto 0.2..1, and Mathf.Lerp clamps
                                // it, so a fov of 10 gives 0.2 and the default fov gives 1.
                                float zoomFactor = Mathf.Lerp(0.2f, 1f, (__instance.entityPlayerLocal.playerCamera.fieldOfView - 10f) / (Constants.cDefaultCameraFieldOfView - 10f));
                                toAdd *= zoomFactor;
                            }
                            // While attached to another entity the slowdown factor is 1, so aim
                            // assist has no effect.
                            if (__instance.entityPlayerLocal.AttachedToEntity != null)
                            {
                                __instance.aimAssistSlowAmount = 1f;
                            }
                            else
                            {
                                // Checks whether the current HitInfo target should slow the stick.
                                // A living valid target within squared distance 50 (about 7 units)
                                // counts when the first held action is an attack or dynamic melee;
                                // an Item-tagged hit or EntityItem counts within squared distance
                                // 10.
                                bool isSlowdownTarget = false;
                                WorldRayHitInfo currentHit = __instance.entityPlayerLocal.HitInfo;
                                if (currentHit.bHitValid)
                                {
                                    if (currentHit.transform)
                                    {
                                        Transform rootTransform = GameUtils.GetHitRootTransform(currentHit.tag, currentHit.transform);
                                        if (rootTransform != null)
                                        {
                                            if (rootTransform.TryGetComponent<EntityAlive>(out EntityAlive targetAlive) && targetAlive.IsAlive() && targetAlive.IsValidAimAssistSlowdownTarget && currentHit.hit.distanceSq <= 50f
                                                && (__instance.entityPlayerLocal.inventory.holdingItem.Actions[0] is ItemActionAttack || __instance.entityPlayerLocal.inventory.holdingItem.Actions[0] is ItemActionDynamicMelee))
                                            {
                                                __instance.bAimAssistTargetingItem = false;
                                                isSlowdownTarget = true;
                                            }
                                            else if ((currentHit.tag.StartsWith("Item", StringComparison.Ordinal) || rootTransform.TryGetComponent<EntityItem>(out _)) && currentHit.hit.distanceSq <= 10f)
                                            {
                                                __instance.bAimAssistTargetingItem = true;
                                                isSlowdownTarget = true;
                                            }
                                        }
                                    }
                                    else if (__instance.entityPlayerLocal.ThreatLevel.Numeric < 0.75f && GameUtils.IsBlockOrTerrain(currentHit.tag) && __instance.entityPlayerLocal.PlayerUI.windowManager.IsWindowOpen("interactionPrompt"))
                                    {
                                        // With no hit transform, a model-entity block that is
                                        // neither multiblock nor oversized also counts, but only
                                        // when threat level is below 0.75 and the interaction
                                        // prompt window is open.
                                        BlockValue focusedBlock = currentHit.hit.blockValue;
                                        if (!focusedBlock.Block.isMultiBlock && !focusedBlock.Block.isOversized && focusedBlock.Block.shape is BlockShapeModelEntity)
                                        {
                                            __instance.bAimAssistTargetingItem = true;
                                            isSlowdownTarget = true;
                                        }
                                    }
                                }
                                // On a target the factor drops straight to 0.5 for entities or 0.6
                                // for items; off target it returns toward 1 at 5 per unscaled
                                // second. Example: from 0.5 it is back to 1 after 0.1 s.
                                __instance.aimAssistSlowAmount = !isSlowdownTarget ? Mathf.MoveTowards(__instance.aimAssistSlowAmount, 1f, Time.unscaledDeltaTime * 5f) : (__instance.bAimAssistTargetingItem ? 0.6f : 0.5f);
                                toAdd *= __instance.aimAssistSlowAmount;
                                // Camera snap adds look toward the snap target's head or chest for
                                // 0.3 s after cameraSnapTime, only with controller aim assist
                                // enabled and the target alive.
                                if (__instance.controllerAimAssistsEnabled && __instance.cameraSnapTargetEntity != null && __instance.cameraSnapTargetEntity.IsAlive() && Time.time - __instance.cameraSnapTime < 0.3f)
                                {
                                    // The target's viewport position minus the screen centre is an
                                    // offset in viewport units; the added look equals that offset
                                    // divided by 0.15, times 1.5 in melee snap mode. Example: a
                                    // target 0.03 right of centre adds 0.2 to lookVec.x, or 0.3
                                    // for melee.
                                    Vector2 screenCenter = Vector2.one * 0.5f;
                                    Vector2 targetOffset = (Vector2)(__instance.snapTargetingHead
                                        ? __instance.entityPlayerLocal.playerCamera.WorldToViewportPoint(__instance.cameraSnapTargetEntity.emodel.GetHeadTransform().position)
                                        : __instance.entityPlayerLocal.playerCamera.WorldToViewportPoint(__instance.cameraSnapTargetEntity.GetChestTransformPosition())) - screenCenter;
                                    float snapStrength = __instance.cameraSnapMode == eCameraSnapMode.MeleeAttack ? 1.5f : 1f;
                                    lookVec += targetOffset.normalized * snapStrength * targetOffset.magnitude / 0.15f;
                                }
                            }
                        }
                        else
                        {
                            // Mouse look starts from mouseLookSensitivity and averages this
                            // frame's raw axes with the previous frame's; previousMouseInput is
                            // stored after use. Example: raw X of 4 after a frame of 0 gives 2.
                            toAdd = __instance.mouseLookSensitivity;
                            Vector2 mouseInput = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y") * __instance.invertMouse);
                            lookVec = (mouseInput + __instance.previousMouseInput) / 2f;
                            __instance.previousMouseInput = mouseInput;
                            // In a vehicle only vehicleLookSensitivity scales mouse look and the
                            // aiming adjustment is skipped.
                            if (__instance.playerInput.VehicleActions.Enabled)
                            {
                                toAdd *= __instance.vehicleLookSensitivity;
                            }
                            else
                            {
                                float lookMagnitude = lookVec.magnitude;
                                float baseAccel = 1f;
                                // While aiming with some movement, sensitivity is multiplied by
                                // mouseZoomSensitivity and by (1 + accel × zoomAccel) times the
                                // field-of-view factor, where accel = (0.4·m)^2.5 / m for look
                                // magnitude m. Example: m = 1 gives accel of about 0.101.
                                if (__instance.entityPlayerLocal.AimingGun && lookMagnitude > 0f)
                                {
                                    Vector2 zoomSensitivity = toAdd * __instance.mouseZoomSensitivity;
                                    float mouseAccel = Mathf.Pow(lookMagnitude * 0.4f, 2.5f) / lookMagnitude;
                                    float zoomScale = (baseAccel + mouseAccel * __instance.zoomAccel) * Mathf.Lerp(0.2f, 1f, (__instance.entityPlayerLocal.playerCamera.fieldOfView - 10f) / (Constants.cDefaultCameraFieldOfView - 10f));
                                    toAdd = zoomSensitivity * zoomScale;
                                    // The aimed sensitivity is capped at the length of
                                    // mouseLookSensitivity, so aiming never turns faster than
                                    // unaimed mouse look.
                                    if (toAdd.magnitude > __instance.mouseLookSensitivity.magnitude)
                                        toAdd = __instance.mouseLookSensitivity;
                                }
                            }
                            // While skipMouseLookNextFrame is positive, a frame whose averaged
                            // look reaches 1 or more on either axis is dropped and the counter
                            // decremented; smaller movement passes and does not use up the
                            // counter.
                            if (__instance.skipMouseLookNextFrame > 0 && (lookVec.x <= -1f || lookVec.x >= 1f || lookVec.y <= -1f || lookVec.y >= 1f))
                            {
                                __instance.skipMouseLookNextFrame--;
                                lookVec = Vector2.zero;
                            }
                        }
                        #endregion

                        #region Apply Movement
                        // movementInput is the player's input record; MoveByInput at the end of
                        // this branch reads everything written into it here.
                        MovementInput movementInput = __instance.entityPlayerLocal.movementInput;
                        // Normal play writes movement and rotation into movementInput; with a
                        // detached camera the else branch moves cameraTransform directly instead.
                        if (!movementInput.bDetachedCameraMove)
                        {
                            PlayerActionsLocal playerInput = __instance.playerInput;
                            // When the autopilot is enabled it supplies forward movement; strafe
                            // always comes from the move stick.
                            movementInput.moveForward = __instance.playerAutoPilotControllor is not null && __instance.playerAutoPilotControllor.IsEnabled() ? __instance.playerAutoPilotControllor.GetForwardMovement() : playerInput.Move.Y;
                            movementInput.moveStrafe = playerInput.Move.X;
                            // A locked camera position ignores look input for this frame.
                            if (movementInput.bCameraPositionLocked)
                                lookVec = Vector2.zero;
                            // Vertical look feeds rotation.x and horizontal feeds rotation.y.
                            // Scaled mouse look multiplies by unscaled frame time and
                            // mouseDeltaTimeScale, controller input uses lookDeltaTimeScale, and
                            // otherwise mouse deltas are added without frame-time scaling.
                            if (PlayerMoveController.useScaledMouseLook && !__instance.entityPlayerLocal.movementInput.lastInputController)
                            {
                                movementInput.rotation.x += lookVec.y * toAdd.y * Time.unscaledDeltaTime * PlayerMoveController.mouseDeltaTimeScale;
                                movementInput.rotation.y += lookVec.x * toAdd.x * Time.unscaledDeltaTime * PlayerMoveController.mouseDeltaTimeScale;
                            }
                            else if (__instance.entityPlayerLocal.movementInput.lastInputController)
                            {
                                movementInput.rotation.x += lookVec.y * toAdd.y * Time.unscaledDeltaTime * PlayerMoveController.lookDeltaTimeScale;
                                movementInput.rotation.y += lookVec.x * toAdd.x * Time.unscaledDeltaTime * PlayerMoveController.lookDeltaTimeScale;
                            }
                            else
                            {
                                movementInput.rotation.x += lookVec.y * toAdd.y;
                                movementInput.rotation.y += lookVec.x * toAdd.x;
                            }
                            // Camera change is active only while held without god mode and without
                            // primary or secondary held; while active it claims the scroll wheel
                            // by setting flag2.
                            bool isGodMode = __instance.entityPlayerLocal.IsGodMode.Value;
                            movementInput.bCameraChange = playerInput.CameraChange.IsPressed && !isGodMode && !playerInput.Primary.IsPressed && !playerInput.Secondary.IsPressed;
                            if (movementInput.bCameraChange)
                            {
                                flag2 = true;
                                // In first person, a negative wheel value switches view. In third
                                // person the wheel changes cameraDistance by −2 × wheel, capped at
                                // 3; below −0.2 it clamps there and switches to first person.
                                // Example: distance 0 and wheel −0.25 give 0.5; wheel 0.25 gives
                                // −0.5, clamped to −0.2.
                                if (__instance.entityPlayerLocal.bFirstPersonView)
                                {
                                    if (_zoomWheel < 0f)
                                    {
                                        __instance.entityPlayerLocal.SwitchFirstPersonViewFromInput();
                                        __instance.wasCameraChangeUsedWithWheel = true;
                                    }
                                }
                                else
                                {
                                    movementInput.cameraDistance = Utils.FastMin(movementInput.cameraDistance - 2f * _zoomWheel, 3f);
                                    if (movementInput.cameraDistance < -0.2f)
                                    {
                                        movementInput.cameraDistance = -0.2f;
                                        __instance.entityPlayerLocal.SwitchFirstPersonViewFromInput();
                                    }
                                    if (_zoomWheel != 0f)
                                        __instance.wasCameraChangeUsedWithWheel = true;
                                }
                            }
                            // Releasing camera change switches view only if the wheel was not used
                            // during the hold and neither primary nor secondary is held; the wheel
                            // flag is then reset for the next hold.
                            if (playerInput.CameraChange.WasReleased && !isGodMode)
                            {
                                if (!__instance.wasCameraChangeUsedWithWheel && !playerInput.Primary.IsPressed && !playerInput.Secondary.IsPressed)
                                    __instance.entityPlayerLocal.SwitchFirstPersonViewFromInput();
                                __instance.wasCameraChangeUsedWithWheel = false;
                            }
                            // In edit mode or with a selection active, holding left control or
                            // using a non-zero selection mode clears movement input before
                            // MoveByInput runs, so the player does not move.
                            if ((__instance.gameManager.IsEditMode() || BlockToolSelection.Instance.SelectionActive) && (Input.GetKey(KeyCode.LeftControl) || GamePrefs.GetInt(EnumGamePrefs.SelectionOperationMode) != 0))
                                movementInput.Clear();
                            // Applies everything written into movementInput this frame.
                            __instance.entityPlayerLocal.MoveByInput();
                        }
                        else
                        {
                            // The detached camera moves 0.15 per frame times GodModeSpeedModifier,
                            // or a fixed 0.45 while running, without frame-time scaling. Example:
                            // a modifier of 2 moves it 0.3 per frame.
                            float baseSpeed = 0.15f;
                            float speed = !__instance.entityPlayerLocal.movementInput.running ? baseSpeed * __instance.entityPlayerLocal.GodModeSpeedModifier : baseSpeed * 3f;
                            if (__instance.playerInput.MoveForward.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position += __instance.entityPlayerLocal.cameraTransform.forward * speed;
                            if (__instance.playerInput.MoveBack.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position -= __instance.entityPlayerLocal.cameraTransform.forward * speed;
                            if (__instance.playerInput.MoveLeft.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position -= __instance.entityPlayerLocal.cameraTransform.right * speed;
                            if (__instance.playerInput.MoveRight.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position += __instance.entityPlayerLocal.cameraTransform.right * speed;
                            if (__instance.playerInput.Jump.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position += Vector3.up * speed;
                            if (__instance.playerInput.Crouch.IsPressed)
                                __instance.entityPlayerLocal.cameraTransform.position -= Vector3.up * speed;
                            // Look turns the detached camera's Euler angles directly, with
                            // vertical look lowering pitch and horizontal look raising yaw; no
                            // sensitivity is applied on this path.
                            if (!movementInput.bCameraPositionLocked)
                            {
                                Vector3 angles = __instance.entityPlayerLocal.cameraTransform.localEulerAngles;
                                __instance.entityPlayerLocal.cameraTransform.localEulerAngles = new Vector3(angles.x - lookVec.y, angles.y + lookVec.x, angles.z);
                            }
                        }
                        #endregion

                        /* is player in edit mode and the run key is pressed */
                        bool bEditModeMovementKeyDown = __instance.gameManager.IsEditMode() && __instance.playerInput.Run.IsPressed;

                        // lookRay is kept in world coordinates: the camera ray from the mouse
                        // (edit mode with SelectionOperationMode 4) gets Origin.position added,
                        // and Origin.position is subtracted again for the physics raycast.
                        Ray lookRay = __instance.entityPlayerLocal.GetLookRay();
                        if (__instance.gameManager.IsEditMode() && (GamePrefs.GetInt(EnumGamePrefs.SelectionOperationMode) == 4))
                        {
                            lookRay = __instance.entityPlayerLocal.cameraTransform.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                            lookRay.origin += (Vector3)Origin.position;
                        }
                        // The origin is pushed 0.1 along the direction before both casts, so hits
                        // nearer than that are not found.
                        lookRay.origin = lookRay.origin + lookRay.direction.normalized * 0.1f;
                        // The reach is the largest of dig/build distance, collect-item distance
                        // and 30.
                        float cMaxRayDistance = Utils.FastMax(Utils.FastMax(Constants.cDigAndBuildDistance, Constants.cCollectItemDistance), 30f);
                        // Physics raycast with a fixed layer mask; its hit is only kept when the
                        // collider is tagged Item or E_BP_Body.
                        bool _hasRayCastHit = Physics.Raycast(new Ray(lookRay.origin - (Vector3)Origin.position, lookRay.direction), out RaycastHit hitInfo, cMaxRayDistance, 73728);
                        bool _hasRayCastHitEntityBody = false;
                        // The body tag is recorded first because the next step narrows
                        // _hasRayCastHit to Item-tagged colliders only; hitInfo still holds the
                        // data for either case.
                        if (_hasRayCastHit && hitInfo.transform.CompareTag("E_BP_Body"))
                            _hasRayCastHitEntityBody = true;
                        if (_hasRayCastHit)
                            _hasRayCastHit &= hitInfo.transform.CompareTag("Item");
                        // Voxel casts use fixed hit and layer masks. Outside edit mode a first
                        // cast is made; unless it hits a dead EntityAlive, the cast is repeated
                        // with a second mask and that result replaces the first.
                        int _layerMask = 69;
                        bool hasVoxelHit;
                        if (!__instance.gameManager.IsEditMode())
                        {
                            hasVoxelHit = Voxel.Raycast(__instance.gameManager.World, lookRay, cMaxRayDistance, -555528213, _layerMask, 0.0f);
                            if (hasVoxelHit)
                            {
                                Transform voxelHitRoot = GameUtils.GetHitRootTransform(Voxel.voxelRayHitInfo.tag, Voxel.voxelRayHitInfo.transform);
                                EntityAlive voxelHitEntity = voxelHitRoot != null && voxelHitRoot.TryGetComponent<Entity>(out Entity voxelHitComponent) ? voxelHitComponent as EntityAlive : null;
                                if (voxelHitEntity == null || !voxelHitEntity.IsDead())
                                    hasVoxelHit = Voxel.Raycast(__instance.gameManager.World, lookRay, cMaxRayDistance, -555266069, _layerMask, 0.0f);
                            }
                        }
                        else
                        {
                            // In edit mode only voxels are cast against, with one extra layer bit.
                            // Without volume-block editing the mask is int.MinValue, and after a
                            // hit its lastBlockPos, voxel data and block position are reset to
                            // zero.
                            int _layerMask1 = _layerMask | 256 /* 0x0100 */;
                            int _mask = -555266069;
                            if (!GameManager.bVolumeBlocksEditing)
                                _mask = int.MinValue;
                            hasVoxelHit = Voxel.RaycastOnVoxels(__instance.gameManager.World, lookRay, cMaxRayDistance, _mask, _layerMask1, 0.0f);
                            if (hasVoxelHit && !GameManager.bVolumeBlocksEditing)
                            {
                                Voxel.voxelRayHitInfo.lastBlockPos = Vector3i.zero;
                                Voxel.voxelRayHitInfo.hit.voxelData.Clear();
                                Voxel.voxelRayHitInfo.hit.blockPos = Vector3i.zero;
                            }
                        }
                        // hitInfo1 receives the voxel result and then any nearer physics hit; the
                        // prompt, focus box and activation code below read their target from it.
                        WorldRayHitInfo hitInfo1 = __instance.entityPlayerLocal.HitInfo;
                        Vector3i _voxelPos = Vector3i.zero;
                        Vector3i blockPos = Vector3i.zero;
                        if (hasVoxelHit)
                        {
                            // On a voxel hit the result is copied in and marked valid; blockPos
                            // keeps the hit block for the focus box and block activation later.
                            hitInfo1.CopyFrom(Voxel.voxelRayHitInfo);
                            blockPos = hitInfo1.hit.blockPos;
                            Vector3i lastBlockPos = hitInfo1.lastBlockPos;
                            hitInfo1.bHitValid = true;
                        }
                        else
                            hitInfo1.bHitValid = false;
                        // For a non-air block that does not collide with movement or can be
                        // replaced, lastBlockPos becomes the hit block itself, so the focus box
                        // later sits on that block.
                        if (!hitInfo1.hit.blockValue.isair)
                        {
                            BlockValue blockValue = hitInfo1.hit.blockValue;
                            Block block = blockValue.Block;
                            if (!block.IsCollideMovement || block.CanBlocksReplace)
                                hitInfo1.lastBlockPos = blockPos;
                        }
                        // num2 is the Item hit distance, or 1000 with no Item hit. Against a block
                        // or terrain voxel hit it is reduced by 1.2 and set to 0.1 if that goes
                        // negative, favouring the item. Example: item at 3.0, block at 2.5
                        // (distanceSq 6.25): 1.8² = 3.24 ≤ 6.25, so the item wins.
                        float num2 = _hasRayCastHit ? hitInfo.distance : 1000f;
                        if (hasVoxelHit && GameUtils.IsBlockOrTerrain(hitInfo1.tag))
                        {
                            num2 -= 1.2f;
                            if ((double)num2 < 0.0)
                                num2 = 0.1f;
                        }
                        // An Item hit replaces the voxel target when there was no voxel hit or
                        // when it is, after that bias, no farther away; tag, transform, position,
                        // block position and squared distance are all overwritten.
                        if (_hasRayCastHit && (!hasVoxelHit || hasVoxelHit && (double)num2 * (double)num2 <= (double)hitInfo1.hit.distanceSq))
                        {
                            hitInfo1.bHitValid = true;
                            hitInfo1.tag = "Item";
                            hitInfo1.transform = hitInfo.collider.transform;
                            hitInfo1.hit.pos = hitInfo.point;
                            hitInfo1.hit.blockPos = World.worldToBlockPos(hitInfo1.hit.pos);
                            hitInfo1.hit.distanceSq = hitInfo.distance * hitInfo.distance;
                        }
                        // A body-part hit replaces the target when it is no farther than the
                        // current squared distance, without any bias; it runs after the item check
                        // and so compares against an item that may just have won.
                        if (_hasRayCastHitEntityBody && (double)hitInfo.distance * (double)hitInfo.distance <= (double)hitInfo1.hit.distanceSq)
                        {
                            hitInfo1.bHitValid = true;
                            hitInfo1.tag = "E_BP_Body";
                            hitInfo1.transform = hitInfo.collider.transform;
                            hitInfo1.hit.pos = hitInfo.point;
                            hitInfo1.hit.blockPos = World.worldToBlockPos(hitInfo1.hit.pos);
                            hitInfo1.hit.distanceSq = hitInfo.distance * hitInfo.distance;
                        }
                        // flag6 turns off every prompt target below when the hit collider has
                        // EntityCollisionRules marked non-interactable.
                        bool flag6 = true;
                        EntityCollisionRules component1;
                        if (hitInfo1.hitCollider && hitInfo1.hitCollider.TryGetComponent<EntityCollisionRules>(out component1) && !component1.IsInteractable)
                            flag6 = false;
                        // The held item data receives the player's HitInfo so its actions see this
                        // frame's target.
                        if (__instance.entityPlayerLocal.inventory != null && __instance.entityPlayerLocal.inventory.holdingItemData != null)
                            __instance.entityPlayerLocal.inventory.holdingItemData.hitInfo = __instance.entityPlayerLocal.HitInfo;

                        #region Allow Interaction
                        // These locals hold the target found by the prompt pass, and the Activate
                        // handling further down acts on whichever is set. flag8 gates the
                        // secondary action and flag9 the primary; flag10 and flag11 are primary
                        // and secondary held with input allowed and Cancel not latched.
                        TileEntity _tileEntityTrader = null;
                        EntityTurret turret = null;
                        bool flag8 = true;
                        bool flag9 = true;
                        bool flag10 = __instance.playerInput.Primary.IsPressed && __instance.bAllowPlayerInput && !__instance.IsGUICancelPressed;
                        bool flag11 = __instance.playerInput.Secondary.IsPressed && __instance.bAllowPlayerInput && !__instance.IsGUICancelPressed;
                        // In the editor a primary press is dropped while
                        // bIgnoreLeftMouseUntilReleased is set; any frame without a primary press
                        // in the editor clears that flag.
                        if (flag10 && GameManager.Instance.World.IsEditor())
                        {
                            if (__instance.bIgnoreLeftMouseUntilReleased)
                                flag10 = false;
                        }
                        else
                            __instance.bIgnoreLeftMouseUntilReleased = false;
                        bool _inProgress = false;
                        ITileEntityLootable tileEntityLootable =null;
                        EntityItem entityItem = null;
                        BlockValue _blockValue = BlockValue.Air;
                        ProjectileMoveScript component2 = null;
                        ThrownWeaponMoveScript component3 = null;
                        string _s = null;
                        // flag12 starts true for an edit-mode hit on layer 28 and is passed to the
                        // focus box update at the end.
                        bool flag12 = GameManager.Instance.IsEditMode() && __instance.entityPlayerLocal.HitInfo.transform != null && (int)__instance.entityPlayerLocal.HitInfo.transform.gameObject.layer == 28;
                        Entity _entity = null;
                        // Prompt targets are searched only when not attached to an entity and the
                        // collider allows interaction. The branches are tried in order: block or
                        // terrain, then the Item tag, then any E_ tag.
                        if (__instance.entityPlayerLocal.AttachedToEntity == null & flag6)
                        {
                            // flag12 picks up the block-or-terrain test only when the hit is
                            // valid, because && stops before the |= otherwise.
                            if (hitInfo1.bHitValid && (flag12 |= GameUtils.IsBlockOrTerrain(hitInfo1.tag)))
                            {
                                // A block is interactive only within its own activation distance,
                                // compared in squared units.
                                int activationDistanceSq = hitInfo1.hit.blockValue.Block.GetActivationDistanceSq();
                                if ((double)hitInfo1.hit.distanceSq < (double)activationDistanceSq)
                                {
                                    _blockValue = hitInfo1.hit.blockValue;
                                    Block block = _blockValue.Block;
                                    BlockValue _blockValue1 = _blockValue;
                                    Vector3i _blockPos = blockPos;
                                    // For a child of a multiblock, activation text and commands
                                    // use the parent's position and value; _blockValue itself
                                    // keeps the child value.
                                    if (_blockValue1.ischild && block is not null && block.multiBlockPos is not null)
                                    {
                                        _blockPos = block.multiBlockPos.GetParentPos(_blockPos, _blockValue1);
                                        _blockValue1 = __instance.gameManager.World.GetBlock(hitInfo1.hit.clrIdx, _blockPos);
                                    }
                                    // A block with activation commands shows its activation text
                                    // with the Activate bindings substituted for the format
                                    // placeholder, and the tile entity at the hit position is kept
                                    // for activation; otherwise DisplayInfo picks name,
                                    // description or custom text.
                                    if (block.HasBlockActivationCommands(__instance.gameManager.World, _blockValue1, hitInfo1.hit.clrIdx, _blockPos, __instance.entityPlayerLocal))
                                    {
                                        _s = block.GetActivationText(__instance.gameManager.World, _blockValue1, hitInfo1.hit.clrIdx, _blockPos, __instance.entityPlayerLocal);
                                        if (_s is not null)
                                        {
                                            // The normal and permanent Activate bindings are
                                            // joined as markup so the prompt shows both.
                                            string bindingXuiMarkupString1 = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            _s = string.Format(_s, bindingXuiMarkupString1);
                                        }
                                        _tileEntityTrader = __instance.gameManager.World.GetTileEntity(hitInfo1.hit.clrIdx, blockPos);
                                    }
                                    else if (block.DisplayInfo == Block.EnumDisplayInfo.Name)
                                        _s = block.GetLocalizedBlockName();
                                    else if (block.DisplayInfo == Block.EnumDisplayInfo.Description)
                                        _s = Localization.Get(block.DescriptionKey);
                                    else if (block.DisplayInfo == Block.EnumDisplayInfo.Custom)
                                        _s = block.GetCustomDescription(_blockPos, _blockValue);
                                    // In edit mode, secondary with Shift and Alt opens the block
                                    // value editor on the hit block and clears flag8 so no
                                    // secondary item action runs this frame.
                                    if (flag11 && InputUtils.ShiftKeyPressed & InputUtils.AltKeyPressed && __instance.gameManager.IsEditMode())
                                    {
                                        GUIWindowEditBlockValue windowEditBlockValue = (GUIWindowEditBlockValue)__instance.windowManager.GetWindow(GUIWindowEditBlockValue.ID);
                                        if (windowEditBlockValue is not null)
                                        {
                                            windowEditBlockValue.SetBlock(hitInfo1.hit.blockPos, hitInfo1.hit.blockFace);
                                            __instance.windowManager.Open(GUIWindowEditBlockValue.ID, true, false, true);
                                            flag8 = false;
                                        }
                                    }
                                    // The same combination on a BlockSpawnEntity also opens the
                                    // spawn-entity editor for that block.
                                    if (flag11 && InputUtils.ShiftKeyPressed && InputUtils.AltKeyPressed && __instance.gameManager.IsEditMode() && _blockValue.Block is BlockSpawnEntity)
                                    {
                                        __instance.windowManager.GetWindow<GUIWindowEditBlockSpawnEntity>(GUIWindowEditBlockSpawnEntity.ID)!.SetBlockValue(hitInfo1.hit.blockPos, _blockValue);
                                        __instance.windowManager.Open(GUIWindowEditBlockSpawnEntity.ID, true, false, true);
                                        flag8 = false;
                                    }
                                }
                            }
                            else if (hitInfo1.bHitValid && hitInfo1.tag.Equals("Item") && (double)hitInfo1.hit.distanceSq < (double)Constants.cCollectItemDistance * (double)Constants.cCollectItemDistance)
                            {
                                // For Item tags within collect distance, the EntityItem is taken
                                // from the hit transform or from the root named by
                                // RootTransformRefEntity.
                                entityItem = hitInfo1.transform.GetComponent<EntityItem>();
                                RootTransformRefEntity component4;
                                if (!entityItem && (component4 = hitInfo1.transform.GetComponent<RootTransformRefEntity>()) && ((RootTransformRef)component4).RootTransform)
                                    entityItem = ((RootTransformRef)component4).RootTransform.GetComponent<EntityItem>();
                                if (entityItem)
                                {
                                    // Only items on the ground that can be collected get a prompt;
                                    // a count of 1 uses the single-item text, larger counts the
                                    // several-items text with the count.
                                    if (entityItem.onGround && entityItem.CanCollect())
                                    {
                                        string localizedItemName = ItemClass.GetForId(entityItem.itemStack.itemValue.type).GetLocalizedItemName();
                                        string bindingXuiMarkupString2 = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                        _s = entityItem.itemStack.count <= 1 ? string.Format(Localization.Get("itemTooltipFocusedOne"), bindingXuiMarkupString2, localizedItemName) : string.Format(Localization.Get("itemTooltipFocusedSeveral"), bindingXuiMarkupString2, localizedItemName, entityItem.itemStack.count);
                                    }
                                }
                                else
                                {
                                    // Without an EntityItem, a projectile or thrown weapon on the
                                    // transform gives a pick-up prompt for its item.
                                    component2 = hitInfo1.transform.GetComponent<ProjectileMoveScript>();
                                    if ((bool)component2)
                                    {
                                        string localizedItemName = ItemClass.GetForId(component2.itemValueProjectile.type).GetLocalizedItemName();
                                        string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                        _s = string.Format(Localization.Get("itemTooltipFocusedOne"), bindingXuiMarkupString, localizedItemName);
                                    }
                                    // The thrown-weapon lookup runs even after a projectile was
                                    // found, so when both are present the thrown weapon's prompt
                                    // is the one kept.
                                    component3 = hitInfo1.transform.GetComponent<ThrownWeaponMoveScript>();
                                    if ((bool)component3)
                                    {
                                        string localizedItemName = ItemClass.GetForId(component3.itemValueWeapon.type).GetLocalizedItemName();
                                        string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                        _s = string.Format(Localization.Get("itemTooltipFocusedOne"), bindingXuiMarkupString, localizedItemName);
                                    }
                                }
                            }
                            else if (hitInfo1.bHitValid && hitInfo1.tag.StartsWith("E_") && (double)hitInfo1.hit.distanceSq < (double)Constants.cCollectItemDistance * (double)Constants.cCollectItemDistance)
                            {
                                // E_ tags within collect distance resolve to the root Entity,
                                // checked in order: embedded projectile, embedded thrown weapon,
                                // living chicken, living NPC, turret, then any entity with a loot
                                // list.
                                Transform hitRootTransform1 = GameUtils.GetHitRootTransform(hitInfo1.tag, hitInfo1.transform);
                                if (hitRootTransform1 != null && (_entity = hitRootTransform1.GetComponent<Entity>()) != null)
                                {
                                    // A projectile in a living player who holds an item with
                                    // BowTag is cleared from the target. A pick-up prompt is shown
                                    // only once the host entity is dead.
                                    if ((component2 = hitRootTransform1.GetComponentInChildren<ProjectileMoveScript>()) != null)
                                    {
                                        if (!(_entity as EntityPlayer == null)
                                            && !(_entity as EntityPlayer).IsDead()
                                            && (_entity as EntityPlayer).inventory != null
                                            && (_entity as EntityPlayer).inventory.holdingItem != null
                                            && (_entity as EntityPlayer).inventory.holdingItem.HasAnyTags(PlayerMoveController.BowTag))
                                        {
                                            component2 = null;
                                        }
                                        if (_entity.IsDead())
                                        {
                                            string localizedItemName = ItemClass.GetForId(component2.itemValueProjectile.type).GetLocalizedItemName();
                                            string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            _s = string.Format(Localization.Get("itemTooltipFocusedOne"), bindingXuiMarkupString, localizedItemName);
                                        }
                                       
                                    }
                                    else if ((component3 = hitRootTransform1.GetComponentInChildren<ThrownWeaponMoveScript>()) != null)
                                    {
                                        // The thrown-weapon case follows the same rules as the
                                        // projectile case above.
                                        if (!(_entity as EntityPlayer == null)
                                            && !(_entity as EntityPlayer).IsDead()
                                            && (_entity as EntityPlayer).inventory != null
                                            && (_entity as EntityPlayer).inventory.holdingItem != null
                                            && (_entity as EntityPlayer).inventory.holdingItem.HasAnyTags(PlayerMoveController.BowTag))
                                        {
                                            component3 = null;
                                        }
                                        if (_entity.IsDead())
                                        {
                                            string localizedItemName = ItemClass.GetForId(component3.itemValueWeapon.type).GetLocalizedItemName();
                                            string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            _s = string.Format(Localization.Get("itemTooltipFocusedOne"), bindingXuiMarkupString, localizedItemName);
                                        }
                                        
                                    }
                                    else if (_entity is EntityAnimalChickenRebirth && _entity.IsAlive())
                                    {
                                        // For a living EntityAnimalChickenRebirth that has a tile
                                        // entity, no prompt text is set. Within flCaptureDistance
                                        // and with activation commands, a permanent Activate press
                                        // or a held Activate opens the radial here.
                                        var chicken = (EntityAnimalChickenRebirth)_entity;
                                        Transform hitRootTransform = GameUtils.GetHitRootTransform(hitInfo1.tag, hitInfo1.transform);
                                        Entity entity = null;
                                        var entityData = __instance.gameManager.World.GetTileEntity(_entity.entityId);
                                        if (entityData != null && hitRootTransform != null && (entity = hitRootTransform.GetComponent<Entity>()) != null)
                                        {
                                            var distance = __instance.entityPlayerLocal.GetDistance(entity);
                                            if (distance <= chicken.flCaptureDistance)
                                            {
                                                if (chicken.GetActivationCommands(entityData.ToWorldPos(), __instance.entityPlayerLocal).Length != 0)
                                                {
                                                    if (__instance.playerInput.PermanentActions.Activate.WasPressed || __instance.playerInput.Activate.IsPressed)
                                                    {
                                                        // The radial only opens when the held item's name,
                                                        // lower-cased, is meleehandplayer; any other item
                                                        // plays the denied sound and shows the ttBareHands
                                                        // tooltip.
                                                        if (__instance.entityPlayerLocal.inventory.holdingItem.GetItemName().ToLower() == "meleehandplayer")
                                                        {
                                                            __instance.entityPlayerLocal.AimingGun = false;
                                                            __instance.playerUI.xui.RadialWindow.Open();
                                                            __instance.playerUI.xui.RadialWindow.SetCurrentEntityData(__instance.gameManager.World, chicken, entityData, __instance.entityPlayerLocal);
                                                        }
                                                        else
                                                        {
                                                            Manager.PlayInsidePlayerHead("ui_denied", -1, 0.0f, false, false);
                                                            GameManager.ShowTooltip(__instance.entityPlayerLocal, Localization.Get("ttBareHands"), string.Empty, "ui_denied", (ToolTipEvent)null, false);
                                                        }

                                                    }
                                                }
                                            } 
                                        }
                                    }
                                    else if (_entity is EntityNPC && _entity.IsAlive())
                                    {
                                        // A living EntityNPC with a TileEntityTrader gets a talk
                                        // prompt, and client quests are handled for the local
                                        // player every frame it stays targeted.
                                        _tileEntityTrader = __instance.gameManager.World.GetTileEntity(_entity.entityId) as TileEntityTrader;
                                        if (_tileEntityTrader is not null)
                                        {
                                            EntityTrader entityTrader = (EntityTrader)_entity;
                                            string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            string localizedEntityName = Localization.Get(entityTrader.EntityName);
                                            _s = string.Format(Localization.Get("npcTooltipTalk"), bindingXuiMarkupString, localizedEntityName);
                                            entityTrader.HandleClientQuests(__instance.entityPlayerLocal);
                                        }
                                        else
                                        {
                                            // Without a trader, any tile entity for the NPC still
                                            // gives a talk prompt and is kept for the radial on
                                            // Activate. For an EntityAliveV2 that the player can
                                            // damage, the prompt text is replaced by
                                            // actionPromptText.
                                            _tileEntityTrader = __instance.gameManager.World.GetTileEntity(_entity.entityId);
                                            if (_tileEntityTrader is not null)
                                            {

                                                var actionPromptText = "";
                                                string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                                string localizedEntityName = Localization.Get(((EntityAlive)_entity).EntityName);
                                                _s = string.Format(Localization.Get("npcTooltipTalk"), bindingXuiMarkupString, localizedEntityName);
                                                if (_entity as EntityAliveV2 is not null)
                                                {
                                                    if (EntityTargetingUtilities.CanTakeDamage(__instance.entityPlayerLocal, (EntityAlive)_entity))
                                                    {
                                                        _s = actionPromptText;
                                                    }
                                                }

                                                #region Drone Cameras Patch
                                                // A locked drone that the local user is not allowed
                                                // on gets a localized locked line above the prompt.
                                                if (_entity as EntityDrone is not null)
                                                {
                                                    var d = _entity as EntityDrone;

                                                    if (d && d.IsLocked() && !d.IsUserAllowed(Platform.PlatformManager.InternalLocalUserIdentifier))
                                                        _s = $"{Localization.Get("ttLocked")}\n{_s}";
                                                }
                                                #endregion
                                            }

                                            

                                        }
                                    }
                                    else if (_entity as EntityTurret is not null)
                                    {
                                        // A turret the local player may interact with gets a
                                        // pick-up prompt and is kept for pick-up on Activate.
                                        turret = _entity as EntityTurret;
                                        if (turret.CanInteract(__instance.entityPlayerLocal.entityId))
                                        {
                                            string bindingXuiMarkupString = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            string localizedEntityName = Localization.Get(((EntityAlive)_entity).EntityName);
                                            _s = string.Format(Localization.Get("turretPickUp"), bindingXuiMarkupString, localizedEntityName);
                                        }
                                    }
                                    else if (string.IsNullOrEmpty(_entity.GetLootList()) == false)
                                    {
                                        // Entities with a loot list use the lootable feature of
                                        // their tile entity, and the prompt names the localized
                                        // entity class name.
                                        tileEntityLootable = TileEntityExtensions.GetSelfOrFeature<ITileEntityLootable>(__instance.gameManager.World.GetTileEntity(_entity.entityId));
                                        if (tileEntityLootable is not null)
                                        {
                                            string localizedEntityName = Localization.Get(EntityClass.list[_entity.entityClass].entityClassName);
                                            string bindingXuiMarkupString1 = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                            string arg = localizedEntityName;

                                            // Cases are tried in order and their when clauses need
                                            // the entity alive, so a dead NPC or vehicle falls
                                            // through to the loot text.
                                            switch ((object)_entity)
                                            {
                                                case EntityNPC _ when _entity.IsAlive():
                                                    _s = string.Format(Localization.Get("npcTooltipTalk"), bindingXuiMarkupString1, arg);

                                                #region Drone Cameras Patch
                                                    if (_entity as EntityDrone is not null)
                                                    {
                                                        var d = _entity as EntityDrone;

                                                        if (d && d.IsLocked() && !d.IsUserAllowed(Platform.PlatformManager.InternalLocalUserIdentifier))
                                                            _s = $"{Localization.Get("ttLocked")}\n{_s}";
                                                    }
                                                    #endregion
                                                    break;
                                                case EntityDriveable _ when _entity.IsAlive():
                                                    // A living drivable gets an interact prompt, with
                                                    // the locked line prepended when it is locked for
                                                    // the local player.
                                                    _s = string.Format(Localization.Get("tooltipInteract"), bindingXuiMarkupString1, arg);

                                                    if ((_entity as EntityVehicle).IsLockedForLocalPlayer(__instance.entityPlayerLocal))
                                                        _s = $"{Localization.Get("ttLocked")}\n{_s}";
                                                    break;
                                                default:
                                                    // Touched loot shows the touched or the empty text.
                                                    // Untouched loot shows the new-loot text for a
                                                    // living entity, or a dead one with a death loot
                                                    // list, except an EntityAliveV2 whose loot list is
                                                    // tradernpc.
                                                    if (tileEntityLootable.bTouched)
                                                    {
                                                        _s = !tileEntityLootable.IsEmpty() ? string.Format(Localization.Get("lootTooltipTouched"), bindingXuiMarkupString1, arg) : string.Format(Localization.Get("lootTooltipEmpty"), bindingXuiMarkupString1, arg);
                                                        break;
                                                    }
                                                    if (_entity.IsAlive() || !string.IsNullOrEmpty(_entity.lootListOnDeath) && _entity.IsDead())
                                                    {
                                                        if((_entity as EntityAliveV2 && _entity.GetLootList().ToLower() != "tradernpc") || _entity as EntityAliveV2 is null)
                                                        {
                                                            _s = string.Format(Localization.Get("lootTooltipNew"), bindingXuiMarkupString1, arg);
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        #endregion

                        #region Interaction Prompts - Harvest, Interact, Break Free, etc.
                            // With no prompt from a target, the held item may offer an interaction
                            // while the player stands still and is either not swimming or has a
                            // camera whose up vector's y is below about 0.7.
                            if (_s == null)
                            {
                                __instance.InteractName = null;
                                if (__instance.entityPlayerLocal.IsMoveStateStill() && (!__instance.entityPlayerLocal.IsSwimming() || (double)__instance.entityPlayerLocal.cameraTransform.up.y < 0.699999988079071))
                                {
                                    __instance.InteractName = __instance.entityPlayerLocal.inventory.CanInteract();
                                    // The first time an interaction name appears a 0.3 s wait
                                    // starts; the press-to prompt and _inProgress appear only once
                                    // it has passed. No name, or any prompt from a target, resets
                                    // the wait.
                                    if (__instance.InteractName is not null && (double)__instance.InteractWaitTime == 0.0)
                                        __instance.InteractWaitTime = Time.time + 0.3f;
                                }
                                if (__instance.InteractName is not null)
                                {
                                    if ((double)Time.time >= (double)__instance.InteractWaitTime)
                                    {
                                        _inProgress = true;
                                        string bindingXuiMarkupString1 = XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.Activate) + XUiUtils.GetBindingXuiMarkupString(__instance.playerInput.PermanentActions.Activate);
                                        _s = string.Format(Localization.Get("ttPressTo"), bindingXuiMarkupString1, Localization.Get(__instance.InteractName));
                                    }
                                }
                                else
                                    __instance.InteractWaitTime = 0.0f;
                            }
                            else
                                __instance.InteractWaitTime = 0.0f;
                        }
                        // The prompt is sent again only when the text changed. A changed non-empty
                        // text waits until 0.5 s after timeActivatePressed; null or empty text is
                        // applied at once. A player who is not alive always gets the prompt
                        // cleared.
                        if (__instance.entityPlayerLocal.IsAlive())
                        {
                            if (!string.Equals(_s, __instance.strTextLabelPointingTo) && ((double)Time.time - (double)__instance.timeActivatePressed > 0.5 || string.IsNullOrEmpty(_s)))
                            {
                                XUiC_InteractionPrompt.SetText(__instance.playerUI, _s);
                                __instance.strTextLabelPointingTo = _s;
                            }
                        }
                        else
                        {
                            __instance.strTextLabelPointingTo = "";
                            XUiC_InteractionPrompt.SetText(__instance.playerUI, null);
                        }
                        #endregion
                        #region Focus Box
                        // The focus box normally sits on lastBlockPos; with edit-mode run held, or
                        // a held item that focuses inside blocks, it moves onto the hit block.
                        __instance.FocusBoxPosition = hitInfo1.lastBlockPos;
                        if (bEditModeMovementKeyDown || __instance.entityPlayerLocal.inventory != null && __instance.entityPlayerLocal.inventory.holdingItem.IsFocusBlockInside())
                            __instance.FocusBoxPosition = blockPos;
                        __instance.focusBoxScript.Update(flag12, __instance.gameManager.World, hitInfo1, __instance.FocusBoxPosition, __instance.entityPlayerLocal, __instance.gameManager.persistentLocalPlayer, bEditModeMovementKeyDown);
                        #endregion 
                        // Activate is handled only when no text input is active and the HUD is
                        // shown. A fresh press acts on the target found above; holding it without
                        // a fresh press closes the radial and calls suckItemsNearby.
                        if (!__instance.windowManager.IsInputActive() && !__instance.windowManager.IsFullHUDDisabled() && (__instance.playerInput.Activate.IsPressed || __instance.playerInput.VehicleActions.Activate.IsPressed || __instance.playerInput.PermanentActions.Activate.IsPressed))
                        {
                            if (__instance.playerInput.Activate.WasPressed || __instance.playerInput.VehicleActions.Activate.WasPressed || __instance.playerInput.PermanentActions.Activate.WasPressed)
                            {
                                // Recording the press time holds back prompt text changes for the
                                // next 0.5 s.
                                __instance.timeActivatePressed = Time.time;
                                // While the held item's interaction is in progress on a block
                                // target, the block is ignored so the press can reach
                                // inventory.Interact when no other target is set.
                                if (_inProgress && hitInfo1.bHitValid && GameUtils.IsBlockOrTerrain(hitInfo1.tag))
                                    _blockValue = BlockValue.Air;
                                // While attached, Activate detaches instead of interacting with
                                // anything.
                                if (__instance.entityPlayerLocal.AttachedToEntity is not null)
                                    __instance.entityPlayerLocal.SendDetach();
                                else if (turret is not null || component2 is not null || component3 is not null || entityItem is not null || !_blockValue.isair || tileEntityLootable is not null || _tileEntityTrader is not null)
                                {
                                    // Order on a press: a block with activation commands opens the
                                    // block radial at the parent position; then a lootable entity
                                    // radial; then the trader or tile-entity radial; then turret
                                    // pick-up; else direct pick-up of a ground item, sticky
                                    // projectile or thrown weapon.
                                    BlockValue _blockValue1 = _blockValue;
                                    Vector3i _blockPos = blockPos;
                                    if (_blockValue1.ischild)
                                    {
                                        _blockPos = _blockValue1.Block.multiBlockPos.GetParentPos(_blockPos, _blockValue1);
                                        _blockValue1 = __instance.gameManager.World.GetBlock(hitInfo1.hit.clrIdx, _blockPos);
                                    }
                                    // Entity targets keep _blockValue as air, and the comparison
                                    // with BlockValue.Air keeps them out of the block radial.
                                    if (!_blockValue1.Equals(BlockValue.Air) && _blockValue1.Block.HasBlockActivationCommands(__instance.gameManager.World, _blockValue1, hitInfo1.hit.clrIdx, _blockPos, __instance.entityPlayerLocal))
                                    {
                                        __instance.playerUI.xui.RadialWindow.Open();
                                        __instance.playerUI.xui.RadialWindow.SetCurrentBlockData(__instance.gameManager.World, _blockPos, hitInfo1.hit.clrIdx, _blockValue1, __instance.entityPlayerLocal);
                                        flag8 = true;
                                    }
                                    else if (tileEntityLootable is not null && _entity.GetActivationCommands(tileEntityLootable.ToWorldPos(), __instance.entityPlayerLocal).Length != 0)
                                    {
                                        __instance.entityPlayerLocal.AimingGun = false;
                                        // The touched state is copied to bWasTouched before the
                                        // loot radial opens.
                                        tileEntityLootable.bWasTouched = tileEntityLootable.bTouched;
                                        __instance.playerUI.xui.RadialWindow.Open();
                                        __instance.playerUI.xui.RadialWindow.SetCurrentEntityData(__instance.gameManager.World, _entity, tileEntityLootable, __instance.entityPlayerLocal);
                                        flag8 = true;
                                    }
                                    else if (_tileEntityTrader is not null && _entity.GetActivationCommands(_tileEntityTrader.ToWorldPos(), __instance.entityPlayerLocal).Length != 0)
                                    {
                                        __instance.entityPlayerLocal.AimingGun = false;
                                        __instance.playerUI.xui.RadialWindow.Open();
                                        __instance.playerUI.xui.RadialWindow.SetCurrentEntityData(__instance.gameManager.World, _entity, _tileEntityTrader, __instance.entityPlayerLocal);
                                        flag8 = true;
                                    }
                                    else if (turret is not null)
                                    {
                                        // Turret pick-up needs room for one item of its original
                                        // value in the toolbelt or the bag; the collection itself
                                        // goes through CollectEntityServer.
                                        if (turret.CanInteract(__instance.entityPlayerLocal.entityId))
                                        {
                                            ItemStack itemStack = new ItemStack(turret.OriginalItemValue, 1);
                                            if (__instance.entityPlayerLocal.inventory.CanTakeItem(itemStack) || __instance.entityPlayerLocal.bag.CanTakeItem(itemStack))
                                                __instance.gameManager.CollectEntityServer(turret.entityId, __instance.playerUI.entityPlayer.entityId);
                                            else
                                                GameManager.ShowTooltip(__instance.entityPlayerLocal, Localization.Get("xuiInventoryFullForPickup"), string.Empty, "ui_denied");
                                        }
                                    }
                                    else
                                    {
                                        // The radial window is closed before any direct pick-up.
                                        __instance.windowManager.Close("radial");
                                        if (entityItem is not null)
                                        {
                                            EntityItem _entityItem = entityItem;
                                            if (_entityItem is not null && _entityItem.CanCollect() && _entityItem.onGround)
                                            {
                                                // A ground item is collected through the server only
                                                // when the toolbelt or bag can take the whole stack;
                                                // otherwise the inventory-full tooltip is shown.
                                                if (__instance.entityPlayerLocal.inventory.CanTakeItem(_entityItem.itemStack) || __instance.entityPlayerLocal.bag.CanTakeItem(_entityItem.itemStack))
                                                    __instance.gameManager.CollectEntityServer(entityItem.entityId, __instance.entityPlayerLocal.entityId);
                                                else
                                                    GameManager.ShowTooltip(__instance.entityPlayerLocal, Localization.Get("xuiInventoryFullForPickup"), string.Empty, "ui_denied");
                                            }
                                        }
                                        else if (component2 != null)
                                        {
                                            // Only sticky projectiles can be taken back: one item
                                            // goes to the player inventory, ProjectileID is set to
                                            // -1 and the object is destroyed.
                                            if (component2.itemProjectile.IsSticky)
                                            {
                                                ItemStack _item = new ItemStack(component2.itemValueProjectile, 1);
                                                if (__instance.entityPlayerLocal.inventory.CanTakeItem(_item) || __instance.entityPlayerLocal.bag.CanTakeItem(_item))
                                                {
                                                    __instance.playerUI.xui.PlayerInventory.AddItem(_item);
                                                    component2.ProjectileID = -1;
                                                    UnityEngine.Object.Destroy(component2.gameObject);
                                                }
                                                else
                                                    GameManager.ShowTooltip(__instance.entityPlayerLocal, Localization.Get("xuiInventoryFullForPickup"), string.Empty, "ui_denied");
                                            }
                                        }
                                        else if (component3 != null)
                                        {
                                            // Thrown weapons follow the same sticky pick-up rule
                                            // as projectiles.
                                            if (component3.itemWeapon.IsSticky)
                                            {
                                                ItemStack _item = new ItemStack(component3.itemValueWeapon, 1);
                                                if (__instance.entityPlayerLocal.inventory.CanTakeItem(_item) || __instance.entityPlayerLocal.bag.CanTakeItem(_item))
                                                {
                                                    __instance.playerUI.xui.PlayerInventory.AddItem(_item);
                                                    component3.ProjectileID = -1;
                                                    UnityEngine.Object.Destroy(component3.gameObject);
                                                }
                                                else
                                                    GameManager.ShowTooltip(__instance.entityPlayerLocal, Localization.Get("xuiInventoryFullForPickup"), string.Empty, "ui_denied");
                                            }
                                        }
                                        else
                                            __instance.suckItemsNearby(entityItem);
                                    }
                                }
                                else if (_inProgress)
                                    __instance.entityPlayerLocal.inventory.Interact();
                            }
                            else
                            {
                                __instance.windowManager.Close("radial");
                                __instance.suckItemsNearby(entityItem);
                            }
                        }
                        // In edit mode a primary press first tries to pick a selection box with a
                        // voxel cast of range 250; on success the primary item action is blocked
                        // this frame and left mouse is ignored until released.
                        if (__instance.gameManager.IsEditMode() & flag10 && (flag9 && !__instance.playerInput.Drop.IsPressed))
                        {
                            // Voxel.voxelRayHitInfo is saved before this cast and restored
                            // afterwards, so the hit read elsewhere stays as it was.
                            WorldRayHitInfo _hitInfo = Voxel.voxelRayHitInfo.Clone();
                            int _layerMask2 = 325;
                            int _mask = int.MinValue;
                            if (Voxel.RaycastOnVoxels(__instance.gameManager.World, lookRay, 250f, _mask, _layerMask2, 0.0f) && SelectionBoxManager.Instance.Select(Voxel.voxelRayHitInfo))
                            {
                                flag9 = false;
                                __instance.bIgnoreLeftMouseUntilReleased = true;
                            }
                            Voxel.voxelRayHitInfo.CopyFrom(_hitInfo);
                        }
                        // In the editor or with a selection active, holding Drop cancels the
                        // primary press.
                        if (flag10 && (GameManager.Instance.World.IsEditor() || BlockToolSelection.Instance.SelectionActive))
                            flag10 &= !__instance.playerInput.Drop.IsPressed;
                        // Slot keys give a non-negative slot index. Controller slot presses are
                        // ignored while aiming; with Shift held, customShiftToolbelt on and more
                        // public slots than SHIFT_KEY_SLOT_OFFSET, keyboard slots are shifted.
                        // Example: with an offset of 10, key 3 becomes slot 13.
                        int _inventorySlotIdx = __instance.playerInput.InventorySlotWasPressed;
                        if (_inventorySlotIdx >= 0)
                        {
                            if (__instance.playerInput.LastInputType == BindingSourceType.DeviceBindingSource)
                            {
                                if (__instance.entityPlayerLocal.AimingGun)
                                    _inventorySlotIdx = -1;
                            }
                            else if (InputUtils.ShiftKeyPressed && __instance.entityPlayerLocal.inventory.PUBLIC_SLOTS > __instance.entityPlayerLocal.inventory.SHIFT_KEY_SLOT_OFFSET)
                            {
                                if (RebirthVariables.customShiftToolbelt)
                                {
                                    _inventorySlotIdx += __instance.entityPlayerLocal.inventory.SHIFT_KEY_SLOT_OFFSET;
                                }
                            }
                        }
                        // A pending scroll selection overrides any slot key pressed this frame.
                        if (__instance.inventoryScrollPressed && __instance.inventoryScrollIdxToSelect != -1)
                            _inventorySlotIdx = __instance.inventoryScrollIdxToSelect;
                        // The held item gets the scroll wheel only if nothing earlier used it.
                        if (!flag2)
                            flag2 = __instance.entityPlayerLocal.inventory.holdingItem.ConsumeScrollWheel(__instance.entityPlayerLocal.inventory.holdingItemData, _zoomWheel, __instance.playerInput);
                        __instance.entityPlayerLocal.inventory.holdingItem.CheckKeys(__instance.entityPlayerLocal.inventory.holdingItemData, hitInfo1);
                        ItemClass holdingItem = __instance.entityPlayerLocal.inventory.holdingItem;
                        // flag13 is true when either action allows concurrent actions; flag14 is
                        // true while the secondary action runs. The primary fires only when
                        // concurrency is allowed or the secondary is idle.
                        bool flag13 = (holdingItem.Actions[0] is not null && holdingItem.Actions[0].AllowConcurrentActions()) || (holdingItem.Actions[1] is not null && holdingItem.Actions[1].AllowConcurrentActions());
                        bool flag14 = holdingItem.Actions[1] is not null && holdingItem.Actions[1].IsActionRunning(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[1]);
                        // Primary held: in edit mode the block tool gets the attack first, and the
                        // item's primary runs only when the tool did not handle it.
                        if (flag9 & flag10 && (flag13 || !flag14))
                        {
                            /* left mouse button pressed */
                            if (__instance.gameManager.IsEditMode())
                                 flag9 = !__instance.gameManager.GetActiveBlockTool().ExecuteAttackAction(__instance.entityPlayerLocal.inventory.holdingItemData, false, __instance.playerInput);
                            if (flag9)
                                __instance.entityPlayerLocal.inventory.Execute(0, bReleased: false, _playerActions: __instance.playerInput);
                        }
                        // Primary release sends Execute(0, true) unless an edit-mode block tool
                        // handled the release; guns skip the block tool on release.
                        if (flag9 && (__instance.playerInput.Primary.WasReleased))
                        {
                            /* left mouse button released */
                            if (__instance.gameManager.IsEditMode() && !__instance.entityPlayerLocal.inventory.holdingItem.IsGun())
                                flag9 = !__instance.gameManager.GetActiveBlockTool().ExecuteAttackAction(__instance.entityPlayerLocal.inventory.holdingItemData, true, __instance.playerInput);
                            if (flag9)
                                __instance.entityPlayerLocal.inventory.Execute(0, bReleased: true, _playerActions: __instance.playerInput);
                        }

                        // Secondary mirrors primary and is blocked while the primary action runs
                        // unless concurrent actions are allowed.
                        ItemAction itemAction = __instance.entityPlayerLocal.inventory.holdingItem.Actions[0];
                        bool _ignorePrimary = itemAction is not null && itemAction.IsActionRunning(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[0]);
                        if (flag8 & flag11 && (flag13 || !_ignorePrimary))
                        {
                            /* right mouse button pressed */
                            if (__instance.gameManager.IsEditMode())
                                flag8 = !__instance.gameManager.GetActiveBlockTool().ExecuteUseAction(__instance.entityPlayerLocal.inventory.holdingItemData, false, __instance.playerInput);
                            if (flag8)
                                __instance.entityPlayerLocal.inventory.Execute(1, false, __instance.playerInput);
                        }
                        // Secondary release always reaches the item first; in edit mode with a
                        // non-gun the block tool then also gets it, and its result is not used.
                        if (flag8 && __instance.playerInput.Secondary.WasReleased && __instance.entityPlayerLocal.inventory is not null)
                        {
                            /* right mouse button released */
                            __instance.entityPlayerLocal.inventory.Execute(1, true, __instance.playerInput);
                            if (__instance.gameManager.IsEditMode() && !__instance.entityPlayerLocal.inventory.holdingItem.IsGun())
                                __instance.gameManager.GetActiveBlockTool().ExecuteUseAction(__instance.entityPlayerLocal.inventory.holdingItemData, true, __instance.playerInput);
                        }
                        // Drop needs play mode with no selection, no running action, no holster
                        // delays, a real slot, no aiming, no slot key this frame and no scroll
                        // used.
                        if (__instance.playerInput.Drop.WasPressed && !__instance.gameManager.IsEditMode() && !BlockToolSelection.Instance.SelectionActive && __instance.entityPlayerLocal.inventory is not null && !__instance.entityPlayerLocal.inventory.IsHoldingItemActionRunning() && (!__instance.entityPlayerLocal.inventory.IsHolsterDelayActive() && !__instance.entityPlayerLocal.inventory.IsUnholsterDelayActive()) && __instance.entityPlayerLocal.inventory.holdingItemIdx != __instance.entityPlayerLocal.inventory.DUMMY_SLOT_IDX && !__instance.entityPlayerLocal.AimingGun && _inventorySlotIdx == -1 && !flag2)
                        {
                            Vector3 dropPosition = __instance.entityPlayerLocal.GetDropPosition();
                            ItemValue itemValue = __instance.entityPlayerLocal.inventory.holdingItemItemValue;
                            // The whole held stack is dropped once DropTimeDelay has run out and
                            // the item can be dropped; a 0.5 s delay then blocks the next drop.
                            if (ItemClass.GetForId(itemValue.type).CanDrop(itemValue) && __instance.entityPlayerLocal.inventory.holdingCount > 0 && __instance.entityPlayerLocal.DropTimeDelay <= 0.0)
                            {
                                __instance.entityPlayerLocal.DropTimeDelay = 0.5f;
                                // The count is read before DecHoldingItem so the harvesting entry
                                // (a negative count) and the reduction use the same number.
                                int count = __instance.entityPlayerLocal.inventory.holdingItemStack.count;
                                __instance.gameManager.ItemDropServer(__instance.entityPlayerLocal.inventory.holdingItemStack.Clone(), dropPosition, Vector3.zero, __instance.entityPlayerLocal.entityId, ItemClass.GetForId(itemValue.type).GetLifetimeOnDrop());
                                __instance.entityPlayerLocal.AddUIHarvestingItem(new ItemStack(itemValue, -count));
                                Manager.BroadcastPlay(__instance.entityPlayerLocal, "itemdropped");
                                __instance.entityPlayerLocal.inventory.DecHoldingItem(count);
                            }
                        }
                        // flag15 marks slot changes from the slot-left/right buttons or scrolling;
                        // those wait 0.3 s before the held item switches, while direct slot keys
                        // switch with no wait. inventoryScrollPressed is consumed here.
                        bool flag15 = __instance.playerInput.InventorySlotLeft.WasPressed || __instance.playerInput.InventorySlotRight.WasPressed || __instance.inventoryScrollPressed;
                        __instance.inventoryScrollPressed = false;
                        #region Quick Inventory Selection
                        if (__instance.entityPlayerLocal.AttachedToEntity is null)
                        {
                            // Choosing a different public slot cancels a secondary
                            // ItemActionActivate or a ranged reload, stops aiming and sets the
                            // focused slot; the returned value is stored as the item to hold once
                            // the timeout ends.
                            if (_inventorySlotIdx != -1 && _inventorySlotIdx != __instance.entityPlayerLocal.inventory.GetFocusedItemIdx() && _inventorySlotIdx < __instance.entityPlayerLocal.inventory.PUBLIC_SLOTS && __instance.entityPlayerLocal.inventory is not null)
                            {
                                switch (__instance.entityPlayerLocal.inventory.GetHoldingGun() as ItemActionRanged)
                                {
                                    case null:
                                        if (__instance.entityPlayerLocal.inventory.holdingItem.Actions[1] is ItemActionActivate itemActionActivate)
                                            itemActionActivate.CancelAction(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[1]);
                                        break;
                                    case ItemActionRanged itemActionRanged:
                                        itemActionRanged.CancelReload(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[0]);
                                        break;
                                }
                                __instance.entityPlayerLocal.AimingGun = false;
                                __instance.inventoryItemToSetAfterTimeout = __instance.entityPlayerLocal.inventory.SetFocusedItemIdx(_inventorySlotIdx);
                                __instance.inventoryItemSwitchTimeout = flag15 ? 0.3f : 0.0f;
                            }
                            if ((double)__instance.inventoryItemSwitchTimeout > 0.0)
                                __instance.inventoryItemSwitchTimeout -= Time.deltaTime;
                            Inventory inventory = __instance.entityPlayerLocal.inventory;
                            // int.MinValue means no switch is pending. After the timeout, a
                            // running action only cancels a ranged reload and the switch is
                            // retried on later frames; otherwise the held item changes and the
                            // pending value is cleared. Example: 0.3 s is about 18 frames at 60
                            // fps.
                            if (__instance.inventoryItemToSetAfterTimeout != int.MinValue && (double)__instance.inventoryItemSwitchTimeout <= 0.0 && inventory is not null)
                            {
                                if (inventory.IsHoldingItemActionRunning())
                                {
                                    switch (inventory.GetHoldingGun() as ItemActionRanged)
                                    {
                                        case null:
                                            break;
                                        case ItemActionRanged itemActionRanged:
                                            itemActionRanged.CancelReload(inventory.holdingItemData.actionData[0]);
                                            break;
                                    }
                                }
                                else
                                {
                                    __instance.entityPlayerLocal.AimingGun = false;
                                    inventory.SetHoldingItemIdx(__instance.inventoryItemToSetAfterTimeout);
                                    __instance.inventoryItemToSetAfterTimeout = int.MinValue;
                                }
                            }
                            #region Holding Key
                            // Reload with a gun or dynamic melee opens the primary's radial when
                            // it has one, otherwise cancels the primary and any secondary except a
                            // turret spawner; holding a block opens the block shape radial.
                            if ((__instance.playerInput.Reload.WasPressed || __instance.playerInput.PermanentActions.Reload.WasPressed) && __instance.entityPlayerLocal.inventory is not null)
                            {
                                bool isHoldingGunOrMelee = __instance.entityPlayerLocal.inventory.IsHoldingGun() || __instance.entityPlayerLocal.inventory.IsHoldingDynamicMelee();
                                ItemAction holdingPrimary = __instance.entityPlayerLocal.inventory.GetHoldingPrimary();
                                ItemAction holdingSecondary = __instance.entityPlayerLocal.inventory.GetHoldingSecondary();
                                if (isHoldingGunOrMelee && holdingPrimary is not null)
                                {
                                    if (holdingPrimary.HasRadial())
                                    {
                                        __instance.timeActivatePressed = Time.time;
                                        __instance.playerUI.xui.RadialWindow.Open();
                                        holdingPrimary.SetupRadial(__instance.playerUI.xui.RadialWindow, __instance.entityPlayerLocal);
                                    }
                                    else
                                    {
                                        holdingPrimary.CancelAction(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[0]);
                                        if (holdingSecondary is not null && !(holdingSecondary is ItemActionSpawnTurret))
                                            holdingSecondary.CancelAction(__instance.entityPlayerLocal.inventory.holdingItemData.actionData[1]);
                                    }
                                }
                                else if (__instance.entityPlayerLocal.inventory.GetHoldingBlock() is not null)
                                {
                                    __instance.timeActivatePressed = Time.time;
                                    __instance.playerUI.xui.RadialWindow.Open();
                                    __instance.playerUI.xui.RadialWindow.SetupBlockShapeData();
                                }
                            }
                            // Each radial opened here also sets timeActivatePressed, which holds
                            // back prompt text changes for 0.5 s.
                            if (__instance.playerInput.ToggleFlashlight.WasPressed || __instance.playerInput.PermanentActions.ToggleFlashlight.WasPressed)
                            {
                                __instance.timeActivatePressed = Time.time;
                                __instance.playerUI.xui.RadialWindow.Open();
                                __instance.playerUI.xui.RadialWindow.SetActivatableItemData(__instance.entityPlayerLocal);
                            }
                            if (__instance.playerInput.Swap.WasPressed || __instance.playerInput.PermanentActions.Swap.WasPressed)
                            {
                                __instance.timeActivatePressed = Time.time;
                                __instance.playerUI.xui.RadialWindow.Open();
                                __instance.playerUI.xui.RadialWindow.SetupToolbeltMenu(0);
                            }
                            // InventorySlotRight opens toolbelt menu 1 and InventorySlotLeft opens
                            // menu -1, both only when the scroll wheel was not used this frame.
                            if (!flag2 && __instance.playerInput.InventorySlotRight.WasPressed)
                            {
                                __instance.timeActivatePressed = Time.time;
                                __instance.playerUI.xui.RadialWindow.Open();
                                __instance.playerUI.xui.RadialWindow.SetupToolbeltMenu(1);
                            }
                            // Returning false here skips the original Update, the same as reaching
                            // the end of the method.
                            if (flag2 || !__instance.playerInput.InventorySlotLeft.WasPressed)
                                return false;
                            __instance.timeActivatePressed = Time.time;
                            __instance.playerUI.xui.RadialWindow.Open();
                            __instance.playerUI.xui.RadialWindow.SetupToolbeltMenu(-1);
                            #endregion
                        }
                        #endregion
                        #region Interaction with Vehicles
                        else
                        {
                            // Attached to something that is not an EntityVehicle ends the frame.
                            // In a vehicle, flashlight toggles the headlight if it has one,
                            // otherwise opens the activatable item radial.
                            if (!(__instance.entityPlayerLocal.AttachedToEntity is EntityVehicle entityVehicle))
                                return false;
                            if (__instance.playerInput.PermanentActions.ToggleFlashlight.WasPressed || __instance.playerInput.VehicleActions.ToggleFlashlight.WasPressed)
                            {
                                if (entityVehicle.HasHeadlight())
                                {
                                    entityVehicle.ToggleHeadlight();
                                }
                                else
                                {
                                    __instance.timeActivatePressed = Time.time;
                                    __instance.playerUI.xui.RadialWindow.Open();
                                    __instance.playerUI.xui.RadialWindow.SetActivatableItemData(__instance.entityPlayerLocal);
                                }
                            }
                            // The horn sounds only on a fresh HonkHorn press.
                            if (!__instance.playerInput.VehicleActions.HonkHorn.WasPressed) return false;
                            entityVehicle.UseHorn();
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            // Every path except the editor check ends with false here or at an earlier return, so
            // the original Update never runs outside the editor.
            return false;
        }
    }
}
