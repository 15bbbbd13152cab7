/*
 * Replaces the player controller's per-frame respawn update with a Harmony prefix that does the
 * whole job itself and returns false on every path, so the original method never runs. Until the
 * local player is spawned, each call counts down respawnTime, then opens the spawn window and
 * waits on it, then picks and corrects a spawn position for the respawn reason, and finally places
 * the player, marks them spawned, informs the network and fires game events. Progress carries
 * across frames in controller fields: bLastRespawnActive, spawnWindowOpened and
 * waitingForSpawnPointSelection. Once the player is spawned, a call can only end an active unstuck
 * routine.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.PlayerMoveControllerPatches
{
	/// <summary>
	/// The target method is given by a name string, so renaming it in PlayerMoveController leaves
	/// this patch with nothing to attach to.
	/// </summary>
	[HarmonyPatch(typeof(PlayerMoveController))]
	[HarmonyPatch("updateRespawn")]
	public class updateRespawnPatch
	{
		/// <summary>
		/// Harmony passes the patched controller as __instance. Returning false makes Harmony skip
		/// updateRespawn. Each early return keeps the fields as they were set, so the next frame
		/// picks up from the same step.
		/// </summary>
		private static bool Prefix(ref PlayerMoveController __instance)
		{
			bool spawned = __instance.entityPlayerLocal.Spawned;
			bool result;
			if (spawned)
			{
				// After spawning, the only work left is to end an active unstuck routine when
				// Cancel is pressed or the in-game menu is open; setting Success takes it out of
				// the Active state.
				bool flag = __instance.unstuckCoState == ERoutineState.Active && (__instance.playerInput.GUIActions.Cancel.WasPressed || __instance.windowManager.IsWindowOpen(XUiC_InGameMenuWindow.ID));
				if (flag)
				{
					__instance.unstuckCoState = ERoutineState.Success;
				}
				result = false;
			}
			else
			{
				// While a video plays nothing advances, and respawnTime is not decremented, so the
				// countdown pauses.
				bool flag2 = GameManager.IsVideoPlaying();
				if (flag2)
				{
					result = false;
				}
				else
				{
					// One-time setup for a respawn. bLastRespawnActive stays true until the final
					// placement finishes, so this block runs once per respawn even though the
					// method runs every frame.
					bool flag3 = !__instance.bLastRespawnActive;
					if (flag3)
					{
						__instance.spawnWindowOpened = false;
						__instance.spawnPosition = SpawnPosition.Undef;
						__instance.entityPlayerLocal.BeforePlayerRespawn(__instance.respawnReason);
						__instance.bLastRespawnActive = true;
						__instance.waitingForSpawnPointSelection = false;
					}
					__instance.entityPlayerLocal.ResetLastTickPos(__instance.entityPlayerLocal.GetPosition());
					// Countdown in seconds. For example, 3.0 at 60 fps drops by about 0.0167 a
					// frame and reaches zero after roughly 180 frames; until then the method
					// returns here.
					__instance.respawnTime -= Time.deltaTime;
					bool flag4 = (double)__instance.respawnTime > 0.0;
					if (flag4)
					{
						result = false;
					}
					else
					{
						__instance.respawnTime = 0f;
						// While the spawn selection window is open, the player is held in place.
						// The height fix below applies only when they sit within 0.01 of the
						// level's default start height.
						bool flag5 = __instance.spawnWindowOpened && XUiC_SpawnSelectionWindow.IsOpenInUI(LocalPlayerUI.primaryUI);
						if (flag5)
						{
							bool flag6 = Mathf.Abs(__instance.entityPlayerLocal.GetPosition().y - Constants.cStartPositionPlayerInLevel.y) < 0.01f;
							if (flag6)
							{
								Vector3 position = __instance.entityPlayerLocal.GetPosition();
								Vector3i blockPosition = __instance.entityPlayerLocal.GetBlockPosition();
								// Terrain height is consulted only when the chunk holding the
								// player's block is loaded.
								bool flag7 = __instance.gameManager.World.GetChunkFromWorldPos(blockPosition) != null;
								if (flag7)
								{
									float num = (float)(__instance.gameManager.World.GetHeight(blockPosition.x, blockPosition.z) + 1);
									// Snaps to one above terrain height when y is below zero,
									// above that value, or within 2.5 under it. Example: height 40
									// gives num 41. At y 39, which is above 38.5 and below 41, the
									// player snaps to 41; at y 30 they stay.
									bool flag8 = position.y < 0.0 || (double)num < position.y || ((double)num > position.y && num - 2.5 < position.y);
									if (flag8)
									{
										__instance.entityPlayerLocal.SetPosition(new Vector3(__instance.entityPlayerLocal.GetPosition().x, num, __instance.entityPlayerLocal.GetPosition().z), true);
									}
								}
							}
							// With the auto-pilot controller enabled, the window is closed, so the
							// next frame leaves this branch and goes on to the switch.
							bool flag9 = __instance.playerAutoPilotControllor != null && __instance.playerAutoPilotControllor.IsEnabled();
							if (flag9)
							{
								XUiC_SpawnSelectionWindow.Close(LocalPlayerUI.primaryUI);
							}
							result = false;
						}
						else
						{
							// These four session-start reasons later trigger the quest restart and
							// the platform gameplay notification.
							bool flag10 = __instance.respawnReason == RespawnType.JoinMultiplayer || __instance.respawnReason == RespawnType.EnterMultiplayer || __instance.respawnReason == RespawnType.LoadedGame || __instance.respawnReason == RespawnType.NewGame;
							// When the player is mounted, entity is the mount, so the final
							// placement moves the mount rather than the rider.
							Entity entity = __instance.entityPlayerLocal.AttachedToEntity ? __instance.entityPlayerLocal.AttachedToEntity : __instance.entityPlayerLocal;
							switch (__instance.respawnReason)
							{
							// The first pass opens the window and waits. Once the window has been
							// opened, the player's current position becomes the spawn.
							case RespawnType.NewGame:
								bool flag17 = !__instance.spawnWindowOpened;
								if (flag17)
								{
									__instance.openSpawnWindow(__instance.respawnReason);
									return false;
								}
								__instance.spawnPosition = new SpawnPosition(__instance.entityPlayerLocal.GetPosition(), __instance.entityPlayerLocal.rotation.y);
								break;
							// The first pass records the current position, reapplies it, then
							// opens the window.
							case RespawnType.LoadedGame:
								bool flag14 = !__instance.spawnWindowOpened;
								if (flag14)
								{
									__instance.spawnPosition = new SpawnPosition(__instance.entityPlayerLocal.GetPosition(), __instance.entityPlayerLocal.rotation.y);
									__instance.entityPlayerLocal.SetPosition(__instance.spawnPosition.position, true);
									__instance.openSpawnWindow(__instance.respawnReason);
									return false;
								}
								__instance.spawnPosition = new SpawnPosition(__instance.entityPlayerLocal.GetPosition(), __instance.entityPlayerLocal.rotation.y);
								break;
							case RespawnType.Teleport:
								// Setting y to -1 makes the later height check put the teleport
								// target at terrain height plus one, because y is below zero.
								__instance.spawnPosition = new SpawnPosition(entity.GetPosition(), entity.rotation.y);
								__instance.spawnPosition.position.y = -1f;
								break;
							case RespawnType.EnterMultiplayer:
							case RespawnType.JoinMultiplayer:
							{
								// On the first pass the position falls back from the current
								// position, to lastSpawnPosition, to a random spawn point; the
								// level's default start position counts as unset. A y of exactly 0
								// is replaced by the default start height.
								bool flag18 = !__instance.spawnWindowOpened;
								if (flag18)
								{
									__instance.spawnPosition = new SpawnPosition(__instance.entityPlayerLocal.GetPosition(), __instance.entityPlayerLocal.rotation.y);
									bool flag19 = (__instance.spawnPosition.IsUndef() || __instance.spawnPosition.position.Equals(Constants.cStartPositionPlayerInLevel)) && !__instance.entityPlayerLocal.lastSpawnPosition.IsUndef();
									if (flag19)
									{
										__instance.spawnPosition = __instance.entityPlayerLocal.lastSpawnPosition;
									}
									bool flag20 = __instance.spawnPosition.IsUndef() || __instance.spawnPosition.position.Equals(Constants.cStartPositionPlayerInLevel);
									if (flag20)
									{
										__instance.spawnPosition = __instance.gameManager.GetSpawnPointList().GetRandomSpawnPosition(__instance.entityPlayerLocal.world, null, 0, 0);
									}
									__instance.entityPlayerLocal.SetPosition(new Vector3(__instance.spawnPosition.position.x, (__instance.spawnPosition.position.y == 0.0) ? Constants.cStartPositionPlayerInLevel.y : __instance.spawnPosition.position.y, __instance.spawnPosition.position.z), true);
									__instance.openSpawnWindow(__instance.respawnReason);
									return false;
								}
								__instance.spawnPosition = new SpawnPosition(__instance.entityPlayerLocal.GetPosition(), __instance.entityPlayerLocal.rotation.y);
								break;
							}
							default:
							{
								// Other reasons, such as Died, open the window unless the game is
								// in edit mode.
								bool flag11 = !__instance.gameManager.IsEditMode() && !__instance.spawnWindowOpened;
								if (flag11)
								{
									__instance.openSpawnWindow(__instance.respawnReason);
									return false;
								}
								XUiC_SpawnSelectionWindow window = XUiC_SpawnSelectionWindow.GetWindow(LocalPlayerUI.primaryUI);
								// Once the window reports a spawn method, the spawn-point search
								// coroutine starts. Clearing the window's method and target keeps
								// it from starting again on the next frame.
								bool flag12 = !__instance.waitingForSpawnPointSelection && !__instance.gameManager.IsEditMode() && __instance.spawnWindowOpened && window.spawnMethod != SpawnMethod.Undef;
								if (flag12)
								{
									__instance.StartCoroutine(__instance.FindRespawnSpawnPointRoutine(window.spawnMethod, window.spawnTarget));
									window.spawnMethod = SpawnMethod.Undef;
									window.spawnTarget = SpawnPosition.Undef;
								}
								bool flag13 = __instance.waitingForSpawnPointSelection;
								if (flag13)
								{
									return false;
								}
								// Until the player stands on spawnPosition, they are placed 5
								// above it, or 5 above their own position if it is unset. For
								// example, a spawn y of 20 becomes 25.
								bool flag15 = __instance.entityPlayerLocal.position != __instance.spawnPosition.position;
								if (flag15)
								{
									Vector3 position2 = __instance.spawnPosition.position;
									bool flag16 = __instance.spawnPosition.IsUndef();
									if (flag16)
									{
										position2 = __instance.entityPlayerLocal.GetPosition();
									}
									__instance.spawnPosition = new SpawnPosition(position2 + new Vector3(0f, 5f, 0f), __instance.entityPlayerLocal.rotation.y);
									__instance.entityPlayerLocal.SetPosition(__instance.spawnPosition.position, true);
								}
								break;
							}
							}
							// In playtesting, or in edit mode with the GameWorld pref equal to
							// "Empty", the first listed spawn point overrides the choice, except
							// for teleports.
							bool flag21 = GameUtils.IsPlaytesting() || (GameManager.Instance.IsEditMode() && GamePrefs.GetString(EnumGamePrefs.GameWorld) == "Empty");
							if (flag21)
							{
								SpawnPointList spawnPointList = GameManager.Instance.GetSpawnPointList();
								bool flag22 = __instance.respawnReason != RespawnType.Teleport && spawnPointList.Count > 0;
								if (flag22)
								{
									__instance.spawnPosition.position = spawnPointList[0].spawnPosition.position;
									__instance.spawnPosition.heading = spawnPointList[0].spawnPosition.heading;
									__instance.entityPlayerLocal.SetPosition(__instance.spawnPosition.position, true);
								}
							}
							bool flag23 = !__instance.spawnPosition.IsUndef();
							if (flag23)
							{
								// Outside prefab edit mode, an unavailable position is clamped
								// into the world and the method returns, so the checks run again
								// on the next frame with the clamped position.
								bool flag24 = !PrefabEditModeManager.Instance.IsActive() && !__instance.gameManager.World.IsPositionAvailable(__instance.spawnPosition.ClrIdx, __instance.spawnPosition.position);
								if (flag24)
								{
									__instance.spawnPosition.position = __instance.gameManager.World.ClampToValidWorldPos(__instance.spawnPosition.position);
									bool flag25 = __instance.entityPlayerLocal.position != __instance.spawnPosition.position;
									if (flag25)
									{
										__instance.entityPlayerLocal.SetPosition(__instance.spawnPosition.position, true);
									}
									return false;
								}
								// When the player's spawn points no longer exist, they are
								// removed; for session-start reasons, shared quests are also
								// cleared and quests restarted.
								bool flag26 = !__instance.entityPlayerLocal.CheckSpawnPointStillThere();
								if (flag26)
								{
									__instance.entityPlayerLocal.RemoveSpawnPoints(true);
									bool flag27 = flag10;
									if (flag27)
									{
										__instance.entityPlayerLocal.QuestJournal.RemoveAllSharedQuests();
										__instance.entityPlayerLocal.QuestJournal.StartQuests();
									}
								}
								// Height fix against column height plus one. Example: height 40
								// gives 41. At y 50 or y -1 the spawn moves to 41. At y 35 where
								// spawning is blocked, it tries 36, and if that is blocked too it
								// uses 41.
								Vector3i vector3i = World.worldToBlockPos(__instance.spawnPosition.position);
								float num2 = (float)(__instance.gameManager.World.GetHeight(vector3i.x, vector3i.z) + 1);
								bool flag28 = __instance.spawnPosition.position.y < 0.0 || (double)__instance.spawnPosition.position.y > (double)num2;
								if (flag28)
								{
									__instance.spawnPosition.position.y = num2;
								}
								else
								{
									bool flag29 = (double)__instance.spawnPosition.position.y < (double)num2 && !__instance.gameManager.World.CanPlayersSpawnAtPos(__instance.spawnPosition.position, true);
									if (flag29)
									{
										__instance.spawnPosition.position.y = __instance.spawnPosition.position.y + 1f;
										bool flag30 = !__instance.gameManager.World.CanPlayersSpawnAtPos(__instance.spawnPosition.position, true);
										if (flag30)
										{
											__instance.spawnPosition.position.y = num2;
										}
									}
								}
							}
							Log.Out("Respawn almost done");
							bool flag31 = __instance.spawnPosition.IsUndef();
							if (flag31)
							{
								// With no position, placement is handed to the entity's own
								// Respawn.
								__instance.entityPlayerLocal.Respawn(__instance.respawnReason);
							}
							else
							{
								RaycastHit raycastHit;
								// Ground offset. A ray is cast downward from one unit above the
								// spawn, at most 3 long, with Origin.position converting between
								// world and scene coordinates. On a hit, the offset is the hit y
								// minus the spawn y: a hit at 40.2 under a spawn at 41 gives -0.8.
								// On a miss, the terrain offset plus 0.05 is used.
								float num3 = Physics.Raycast(new Ray(__instance.spawnPosition.position + Vector3.up - Origin.position, Vector3.down), out raycastHit, 3f, 1342242816) ? (raycastHit.point.y - __instance.spawnPosition.position.y + Origin.position.y) : (__instance.gameManager.World.GetTerrainOffset(0, World.worldToBlockPos(__instance.spawnPosition.position)) + 0.05f);
								__instance.gameManager.ClearTooltips(__instance.nguiWindowManager);
								__instance.spawnPosition.position.y = __instance.spawnPosition.position.y + num3;
								__instance.entityPlayerLocal.onGround = true;
								// lastSpawnPosition is taken after the ground offset; the
								// multiplayer branch above falls back to it next time.
								__instance.entityPlayerLocal.lastSpawnPosition = __instance.spawnPosition;
								__instance.entityPlayerLocal.Spawned = true;
								// The spawn is reported to the local game manager and then sent to
								// clients or the server as a network package.
								GameManager.Instance.PlayerSpawnedInWorld(null, __instance.respawnReason, new Vector3i(__instance.spawnPosition.position), __instance.entityPlayerLocal.entityId);
								SingletonMonoBehaviour<ConnectionManager>.Instance.SendToClientsOrServer(NetPackageManager.GetPackage<NetPackagePlayerSpawnedInWorld>().Setup(__instance.respawnReason, new Vector3i(__instance.spawnPosition.position), __instance.entityPlayerLocal.entityId));
								// Died, EnterMultiplayer and NewGame get a full SetAlive; other
								// reasons only clear bDead.
								bool flag32 = __instance.respawnReason == RespawnType.Died || __instance.respawnReason == RespawnType.EnterMultiplayer || __instance.respawnReason == RespawnType.NewGame;
								if (flag32)
								{
									__instance.entityPlayerLocal.SetAlive();
								}
								else
								{
									__instance.entityPlayerLocal.bDead = false;
								}
								bool flag33 = __instance.respawnReason == RespawnType.NewGame || __instance.respawnReason == RespawnType.LoadedGame || __instance.respawnReason == RespawnType.EnterMultiplayer || __instance.respawnReason == RespawnType.JoinMultiplayer;
								if (flag33)
								{
									__instance.entityPlayerLocal.TryAddRecoveryPosition(Vector3i.FromVector3Rounded(__instance.spawnPosition.position));
								}
								__instance.entityPlayerLocal.ResetLastTickPos(__instance.spawnPosition.position);
								// Unmounted players get their scene transform set directly.
								// Mounted ones are raised 2 before the mount is positioned.
								bool flag34 = !__instance.entityPlayerLocal.AttachedToEntity;
								if (flag34)
								{
									__instance.entityPlayerLocal.transform.position = __instance.spawnPosition.position - Origin.position;
								}
								else
								{
									__instance.spawnPosition.position.y = __instance.spawnPosition.position.y + 2f;
								}
								entity.SetPosition(__instance.spawnPosition.position, true);
								entity.SetRotation(new Vector3(0f, __instance.spawnPosition.heading, 0f));
								__instance.entityPlayerLocal.JetpackWearing = false;
								__instance.entityPlayerLocal.ParachuteWearing = false;
								__instance.entityPlayerLocal.AfterPlayerRespawn(__instance.respawnReason);
								bool flag35 = flag10;
								if (flag35)
								{
									__instance.entityPlayerLocal.QuestJournal.RemoveAllSharedQuests();
									__instance.entityPlayerLocal.QuestJournal.StartQuests();
								}
								// The first-spawn event fires only for new games and entering
								// multiplayer. It is skipped in the editor, creative mode,
								// playtesting, and session recording or playback.
								bool flag36 = (__instance.respawnReason == RespawnType.NewGame || __instance.respawnReason == RespawnType.EnterMultiplayer) && !GameManager.Instance.World.IsEditor() && !(GameMode.GetGameModeForId(GameStats.GetInt(EnumGameStats.GameModeId)) is GameModeCreative) && !GameUtils.IsPlaytesting() && !GameManager.bRecordNextSession && !GameManager.bPlayRecordedSession;
								if (flag36)
								{
									GameEventManager.Current.HandleAction("game_first_spawn", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
								}
								// Multiplayer players with no party try to auto-join one: a client
								// asks the server by package, and the server handles it directly.
								bool flag37 = __instance.respawnReason != RespawnType.Died && __instance.respawnReason != RespawnType.Teleport && GameStats.GetBool(EnumGameStats.IsMultiplayer) && __instance.entityPlayerLocal.Party == null;
								if (flag37)
								{
									bool flag38 = !SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
									if (flag38)
									{
										SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackagePartyActions>().Setup(NetPackagePartyActions.PartyActions.AutoJoinParty, __instance.entityPlayerLocal.entityId, __instance.entityPlayerLocal.entityId, null, null), false);
									}
									else
									{
										Party.ServerHandleAutoJoinParty(__instance.entityPlayerLocal);
									}
								}
								bool flag39 = __instance.respawnReason == RespawnType.JoinMultiplayer || __instance.respawnReason == RespawnType.LoadedGame;
								if (flag39)
								{
									__instance.entityPlayerLocal.ReassignEquipmentTransforms();
									GameEventManager.Current.HandleAction("game_on_spawn", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
								}
								float customVar = __instance.entityPlayerLocal.Buffs.GetCustomVar("$spawnedIn", 0f);
								// The camera stays off only when ScenarioSkip holds outside every
								// editor and playtest mode and $spawnedIn is not 1.
								if (RebirthUtilities.ScenarioSkip() && (!((WorldBase)__instance.entityPlayerLocal.world).IsEditor() && !GameUtils.IsWorldEditor() && !GameUtils.IsPlaytesting() && customVar != 1f))
								{
									__instance.entityPlayerLocal.EnableCamera(false);
								}
								else
								{
									__instance.entityPlayerLocal.EnableCamera(true);
								}
								LocalPlayerUI.primaryUI.windowManager.Close(XUiC_LoadingScreen.ID);
								LocalPlayerUI.primaryUI.windowManager.Close("eacWarning");
								LocalPlayerUI.primaryUI.windowManager.Close("crossplayWarning");
								// The platform notifier is told gameplay started. A server passes
								// whether its mode is Server; a client always passes true, each
								// with its crossplay setting.
								bool flag40 = flag10 && Platform.PlatformManager.NativePlatform.GameplayNotifier != null;
								if (flag40)
								{
									bool isServer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
									if (isServer)
									{
										Platform.PlatformManager.NativePlatform.GameplayNotifier.GameplayStart(SingletonMonoBehaviour<ConnectionManager>.Instance.CurrentMode == ProtocolManager.NetworkType.Server, SingletonMonoBehaviour<ConnectionManager>.Instance.LocalServerInfo.AllowsCrossplay);
									}
									else
									{
										bool isClient = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
										if (isClient)
										{
											Platform.PlatformManager.NativePlatform.GameplayNotifier.GameplayStart(true, SingletonMonoBehaviour<ConnectionManager>.Instance.LastGameServerInfo.AllowsCrossplay);
										}
									}
								}
								bool flag41 = __instance.respawnReason == RespawnType.Died;
								if (flag41)
								{
									__instance.entityPlayerLocal.QuestJournal.FailAllActivatedQuests();
									__instance.entityPlayerLocal.Progression.OnRespawnFromDeath();
									// PlayerRespawnType values 0 to 3 each pick one respawn event;
									// any other value fires none.
									int @int = GameStats.GetInt(EnumGameStats.PlayerRespawnType);
									if (@int != 0)
									{
										if (@int != 1)
										{
											if (@int != 2)
											{
												if (@int == 3)
												{
													GameEventManager.Current.HandleAction("game_on_respawn_permanent", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
												}
											}
											else
											{
												GameEventManager.Current.HandleAction("game_on_respawn_injured", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
											}
										}
										else
										{
											GameEventManager.Current.HandleAction("game_on_respawn_default", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
										}
									}
									else
									{
										GameEventManager.Current.HandleAction("game_on_respawn_none", __instance.entityPlayerLocal, __instance.entityPlayerLocal, false, "", "", false, true, "", null);
									}
								}
								// Intro handling for new games and entering multiplayer outside
								// edit mode.
								bool flag42 = !__instance.gameManager.IsEditMode() && (__instance.respawnReason == RespawnType.NewGame || __instance.respawnReason == RespawnType.EnterMultiplayer);
								if (flag42)
								{
									if (RebirthUtilities.ScenarioSkip() && !GameUtils.IsPlaytesting())
									{
										// Under ScenarioSkip, a $spawnedIn of 0 keeps the HUD off
										// and the player uncontrollable with the intro flag set.
										// Any other value restores control, HUD and camera, with
										// null checks.
										if (__instance.entityPlayerLocal.Buffs.GetCustomVar("$spawnedIn", 0f) == 0f)
										{
											__instance.windowManager.TempHUDDisable();
											__instance.entityPlayerLocal.SetControllable(false);
											__instance.entityPlayerLocal.bIntroAnimActive = true;
										}
										else
										{
											if (__instance.entityPlayerLocal != null && __instance.entityPlayerLocal.inventory != null)
											{
												__instance.entityPlayerLocal.inventory.ForceHoldingItemUpdate();
											}
											if (__instance.entityPlayerLocal != null && __instance.entityPlayerLocal.transform != null)
											{
												__instance.entityPlayerLocal.bIntroAnimActive = false;
												__instance.entityPlayerLocal.SetControllable(true);
											}
											if (__instance.windowManager != null)
											{
												__instance.windowManager.ReEnableHUD();
											}
											__instance.entityPlayerLocal.EnableCamera(true);
										}
									}
									else
									{
										__instance.windowManager.TempHUDDisable();
										__instance.entityPlayerLocal.SetControllable(false);
										__instance.entityPlayerLocal.bIntroAnimActive = true;
										// Without ScenarioSkip, the HUD and control come back
										// through showUILater, and held-item setup is delayed by 4
										// outside playtesting.
										GameManager.Instance.StartCoroutine(__instance.showUILater());
										if (!GameUtils.IsPlaytesting())
										{
											GameManager.Instance.StartCoroutine(__instance.initializeHoldingItemLater(4f));
										}
									}
								}
								else
								{
									// Every other reason gets control back at once; loaded and
									// joined games delay held-item setup by 0.1.
									__instance.entityPlayerLocal.SetControllable(true);
									bool flag44 = !__instance.gameManager.IsEditMode() && !GameUtils.IsPlaytesting();
									if (flag44)
									{
										bool flag45 = __instance.respawnReason == RespawnType.LoadedGame || __instance.respawnReason == RespawnType.JoinMultiplayer;
										if (flag45)
										{
											GameManager.Instance.StartCoroutine(__instance.initializeHoldingItemLater(0.1f));
										}
									}
								}
								// Clearing this ends the respawn, so the next one runs the
								// one-time setup again.
								__instance.bLastRespawnActive = false;
							}
						}
						result = false;
					}
				}
			}
			return result;
		}
	}
}
