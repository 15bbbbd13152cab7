// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A chunk's heat: its activity level and the cooldown left.</summary>
public class AIDirectorChunkData
{
	public float ActivityLevel;
	public float cooldownDelay;
}
