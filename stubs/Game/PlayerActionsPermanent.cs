// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using InControl;

/// <summary>The input actions that stay bound while windows are open.</summary>
public class PlayerActionsPermanent
{
	public PlayerAction Activate = new PlayerAction("Permanent Activate");
	public PlayerAction Cancel = new PlayerAction("Permanent Cancel");
	public PlayerAction DebugControllerLeft = new PlayerAction("DebugControllerLeft");
	public PlayerAction DebugControllerRight = new PlayerAction("DebugControllerRight");
	public PlayerAction Reload = new PlayerAction("Permanent Reload");
	public PlayerAction Swap = new PlayerAction("Permanent Swap");
	public PlayerAction ToggleFlashlight = new PlayerAction("Permanent ToggleFlashlight");
}
