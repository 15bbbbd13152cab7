// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>The world position of the scene's origin: scene positions plus Origin.position are world positions.</summary>
public class Origin
{
	public static Vector3 position;
}
