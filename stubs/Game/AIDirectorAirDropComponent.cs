// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The AI director's supply drops: each drop spawned, while drops can be made.</summary>
public class AIDirectorAirDropComponent
{
	/// <summary>Whether a plane can bring a drop now (the host needs players in the world, ...).</summary>
	public bool canSpawn = true;
	public int dropsSpawned;

	public bool SpawnAirDrop()
	{
		if (!canSpawn)
		{
			return false;
		}
		dropsSpawned++;
		return true;
	}
}
