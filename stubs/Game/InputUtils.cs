// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>Whether the modifier keys are down.</summary>
public static class InputUtils
{
	public static bool ControlKeyPressed => Input.GetKey(KeyCode.LeftControl);
	public static bool ShiftKeyPressed => Input.GetKey(KeyCode.LeftShift);
	public static bool AltKeyPressed => Input.GetKey(KeyCode.LeftAlt);
}
