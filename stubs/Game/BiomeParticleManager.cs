// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The biomes' particle effects; registration completes once the biomes are read.</summary>
public static class BiomeParticleManager
{
	public static bool RegistrationCompleted;
}
