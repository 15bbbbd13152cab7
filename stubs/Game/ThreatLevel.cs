// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>How much danger the player is in, 0 to 1 (the music follows it).</summary>
public struct ThreatLevel
{
	public float Numeric;
}
