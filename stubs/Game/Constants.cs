// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class Constants
{
	public static VersionInformation cVersionInformation = new VersionInformation("V 1.0");
	/// <summary>Where a player waits, high above the world, until it has a spawn position.</summary>
	public static Vector3 cStartPositionPlayerInLevel = new Vector3(0f, 1000f, 0f);
	/// <summary>How far a player reaches to dig and build, and to pick items up.</summary>
	public static float cDigAndBuildDistance = 5f;
	public static float cCollectItemDistance = 3f;
	public static float cDefaultCameraFieldOfView = 65f;
}
