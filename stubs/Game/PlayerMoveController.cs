// Stand-in for the host game's API, written from the mod's calls, not the game's code.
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
