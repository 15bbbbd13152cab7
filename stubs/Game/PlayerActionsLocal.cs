// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using InControl;

/// <summary>The local player's input actions, in sets.</summary>
public class PlayerActionsLocal
{
	public bool Enabled = true;
	public InputDevice ActiveDevice = new InputDevice();
	public BindingSourceType LastInputType = BindingSourceType.KeyBindingSource;
	public PlayerActionsGUI GUIActions = new PlayerActionsGUI();
	public PlayerActionsPermanent PermanentActions = new PlayerActionsPermanent();
	public PlayerActionsVehicle VehicleActions = new PlayerActionsVehicle();
	public PlayerTwoAxisAction Look = new PlayerTwoAxisAction { LastInputType = BindingSourceType.MouseBindingSource };
	public PlayerTwoAxisAction Move = new PlayerTwoAxisAction();
	public PlayerAction Activate = new PlayerAction("Activate");
	/// <summary>The keys of the player's windows: backpack, map and character.</summary>
	public PlayerAction Inventory = new PlayerAction("Inventory");
	public PlayerAction Map = new PlayerAction("Map");
	public PlayerAction Character = new PlayerAction("Character");
	public PlayerAction CameraChange = new PlayerAction("CameraChange");
	public PlayerAction Crouch = new PlayerAction("Crouch");
	public PlayerAction DecSpeed = new PlayerAction("DecSpeed");
	public PlayerAction Drop = new PlayerAction("Drop");
	public PlayerAction GodAlternate = new PlayerAction("GodAlternate");
	public PlayerAction IncSpeed = new PlayerAction("IncSpeed");
	public PlayerAction InventorySlotLeft = new PlayerAction("InventorySlotLeft");
	public PlayerAction InventorySlotRight = new PlayerAction("InventorySlotRight");
	public PlayerAction Jump = new PlayerAction("Jump");
	public PlayerAction MoveBack = new PlayerAction("MoveBack");
	public PlayerAction MoveForward = new PlayerAction("MoveForward");
	public PlayerAction MoveLeft = new PlayerAction("MoveLeft");
	public PlayerAction MoveRight = new PlayerAction("MoveRight");
	public PlayerAction Primary = new PlayerAction("Primary");
	public PlayerAction Reload = new PlayerAction("Reload");
	public PlayerAction Run = new PlayerAction("Run");
	public PlayerAction Scroll = new PlayerAction("Scroll");
	public PlayerAction Secondary = new PlayerAction("Secondary");
	public PlayerAction Swap = new PlayerAction("Swap");
	public PlayerAction TeleportAlternate = new PlayerAction("TeleportAlternate");
	public PlayerAction ToggleCrouch = new PlayerAction("ToggleCrouch");
	public PlayerAction ToggleFlashlight = new PlayerAction("ToggleFlashlight");
	/// <summary>The toolbelt slot keys 1 to 0.</summary>
	public readonly PlayerAction[] InventoryActions = new PlayerAction[10];

	public PlayerActionsLocal()
	{
		for (int i = 0; i < InventoryActions.Length; i++)
		{
			InventoryActions[i] = new PlayerAction("Inventory" + (i + 1));
		}
	}

	/// <summary>The toolbelt slot whose key was pressed this frame; -1 for none.</summary>
	public int InventorySlotWasPressed => System.Array.FindIndex(InventoryActions, action => action.WasPressed);
}
