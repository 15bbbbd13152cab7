// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public enum ERoutineState
{
	NotStarted,
	Active,
	Success
}

/// <summary>
/// The local player's controller: reads the player's input each frame (Update) and runs the
/// respawn sequence (updateRespawn) while the player is not spawned.
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
	public EntityPlayerLocal entityPlayerLocal;
	public GameManager gameManager;
	public LocalPlayerUI playerUI;
	public GUIWindowManager windowManager;
	public NGUIWindowManager nguiWindowManager;
	public PlayerActionsLocal playerInput = new PlayerActionsLocal();
	public PlayerAutoPilotControllor playerAutoPilotControllor;
	public ERoutineState unstuckCoState;
	public RespawnType respawnReason;
	public float respawnTime;
	public bool bLastRespawnActive;
	public bool spawnWindowOpened;
	public bool waitingForSpawnPointSelection;
	public SpawnPosition spawnPosition = SpawnPosition.Undef;
	public static bool useScaledMouseLook;
	public static float mouseDeltaTimeScale = 1f;
	public static float lookDeltaTimeScale = 1f;
	/// <summary>Items a player may take out of another living player (a bow's arrows are not).</summary>
	public static FastTags<TagGroup.Global> BowTag = FastTags<TagGroup.Global>.Parse("bow");
	public bool bCanControlOverride = true;
	public bool bAllowPlayerInput = true;
	public bool IsGUICancelPressed;
	public bool bIgnoreLeftMouseUntilReleased;
	public int drawChunkMode;
	/// <summary>The run key: held time, whether its press is still to be released, the tap toggle and the sprint lock.</summary>
	public float runInputTime;
	public bool runPressedWhileActive;
	public bool runToggleActive;
	public bool sprintLockEnabled;
	public Action toggleGodMode = () => { };
	public Action teleportPlayer = () => { };
	/// <summary>Look: sensitivities, inversion (1 or -1), acceleration, aim assist and camera snap.</summary>
	public Vector2 mouseLookSensitivity = Vector2.one;
	public Vector2 controllerLookSensitivity = Vector2.one;
	public float mouseZoomSensitivity = 1f;
	public float controllerZoomSensitivity = 1f;
	public float controllerVehicleSensitivity = 1f;
	public float vehicleLookSensitivity = 1f;
	public float invertMouse = 1f;
	public float invertController = 1f;
	public float zoomAccel;
	public float lookAccelerationRate;
	public float currentLookAcceleration;
	public AnimationCurve lookAccelerationCurve = new AnimationCurve();
	public Vector2 previousMouseInput;
	public int skipMouseLookNextFrame;
	public float aimAssistSlowAmount = 1f;
	public bool bAimAssistTargetingItem;
	public bool controllerAimAssistsEnabled;
	public EntityAlive cameraSnapTargetEntity;
	public float cameraSnapTime;
	public bool snapTargetingHead;
	public eCameraSnapMode cameraSnapMode;
	public bool wasCameraChangeUsedWithWheel;
	/// <summary>The prompt shown for what the player looks at, and the item interaction waiting to be offered.</summary>
	public string strTextLabelPointingTo = "";
	public string InteractName;
	public float InteractWaitTime;
	public float timeActivatePressed;
	public Vector3i FocusBoxPosition;
	public FocusBoxScript focusBoxScript = new FocusBoxScript();
	/// <summary>Toolbelt switching: the slot to take once the timeout ends (int.MinValue: none), and the wheel's pick.</summary>
	public int inventoryItemToSetAfterTimeout = int.MinValue;
	public float inventoryItemSwitchTimeout;
	public bool inventoryScrollPressed;
	public int inventoryScrollIdxToSelect = -1;

	public PlayerMoveController(EntityPlayerLocal _player, GameManager _gameManager)
	{
		entityPlayerLocal = _player;
		gameManager = _gameManager;
		playerUI = LocalPlayerUI.GetUIForPlayer(_player);
		windowManager = playerUI.windowManager;
		nguiWindowManager = playerUI.nguiWindowManager;
	}

	/// <summary>Starts a respawn for the reason: the player is unspawned until updateRespawn places it.</summary>
	public void Respawn(RespawnType _reason, float _delay = 0f)
	{
		respawnReason = _reason;
		respawnTime = _delay;
		entityPlayerLocal.Spawned = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void updateRespawn()
	{
	}

	/// <summary>The frame's input handling: the stand-in leaves it all to the mod's patch.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}

	/// <summary>No movement this frame.</summary>
	public void stopMoving() => entityPlayerLocal.movementInput.Clear();

	/// <summary>The debug keys (fly, god mode, ...); none are bound here.</summary>
	public void updateDebugKeys()
	{
	}

	public void DrawChunkBoundary()
	{
	}

	public void DrawChunkDensities()
	{
	}

	/// <summary>Holding activate pulls the items lying near the player in: the nearest other one is collected.</summary>
	public void suckItemsNearby(EntityItem _focusedItem)
	{
		foreach (Entity entity in gameManager.World.Entities.list)
		{
			if (entity is EntityItem item && item != _focusedItem && item.CanCollect() && entityPlayerLocal.GetDistance(item) <= Constants.cCollectItemDistance)
			{
				gameManager.CollectEntityServer(item.entityId, entityPlayerLocal.entityId);
				return;
			}
		}
	}

	/// <summary>Opens the spawn selection window; entering the game for every reason but death and teleport.</summary>
	public void openSpawnWindow(RespawnType _respawnReason)
	{
		XUiC_SpawnSelectionWindow.GetWindow(playerUI).Open(playerUI, _respawnReason == RespawnType.Died, _respawnReason != RespawnType.Died && _respawnReason != RespawnType.Teleport);
		spawnWindowOpened = true;
	}

	/// <summary>Waits a frame, then takes the chosen target, or a random spawn point when none was chosen.</summary>
	public IEnumerator FindRespawnSpawnPointRoutine(SpawnMethod _method, SpawnPosition _spawnTarget)
	{
		waitingForSpawnPointSelection = true;
		yield return null;
		spawnPosition = _spawnTarget.IsUndef() ? gameManager.GetSpawnPointList().GetRandomSpawnPosition(gameManager.World, null, 0, 0) : _spawnTarget;
		waitingForSpawnPointSelection = false;
	}

	/// <summary>After the intro: the HUD and control come back.</summary>
	public IEnumerator showUILater()
	{
		yield return new WaitForSeconds(2f);
		windowManager.ReEnableHUD();
		entityPlayerLocal.bIntroAnimActive = false;
		entityPlayerLocal.SetControllable(true);
	}

	public IEnumerator initializeHoldingItemLater(float _time)
	{
		yield return new WaitForSeconds(_time);
		entityPlayerLocal.inventory.ForceHoldingItemUpdate();
	}
}
