// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>What the player's input asks the body to do this frame.</summary>
public class MovementInput
{
	public float moveForward;
	public float moveStrafe;
	public Vector3 rotation;
	public bool running;
	public bool jump;
	public bool down;
	public bool downToggle;
	public bool lastInputController;
	public bool bDetachedCameraMove;
	public bool bCameraPositionLocked;
	public bool bCameraChange;
	public float cameraDistance;

	public void Clear()
	{
		moveForward = 0f;
		moveStrafe = 0f;
		running = false;
		jump = false;
		down = false;
		downToggle = false;
	}
}
