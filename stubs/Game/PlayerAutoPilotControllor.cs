// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Drives the local player without input (for recorded sessions); off unless enabled.</summary>
public class PlayerAutoPilotControllor
{
	public bool enabled;
	public float forwardMovement;

	public bool IsEnabled() => enabled;

	public float GetForwardMovement() => forwardMovement;

	public void Update()
	{
	}
}
