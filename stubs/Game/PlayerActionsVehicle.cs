// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using InControl;

/// <summary>The input actions while driving; enabled only then.</summary>
public class PlayerActionsVehicle
{
	public bool Enabled;
	public PlayerTwoAxisAction Look = new PlayerTwoAxisAction();
	public PlayerAction Activate = new PlayerAction("Vehicle Activate");
	public PlayerAction HonkHorn = new PlayerAction("HonkHorn");
	public PlayerAction MoveForward = new PlayerAction("Vehicle MoveForward");
	public PlayerAction ToggleFlashlight = new PlayerAction("Vehicle ToggleFlashlight");
	public PlayerAction Turbo = new PlayerAction("Turbo");
}
