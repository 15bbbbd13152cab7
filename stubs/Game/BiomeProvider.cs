// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Which biome lies where: the biomes placed by x/z column.</summary>
public class BiomeProvider
{
	public readonly Dictionary<(int x, int z), BiomeDefinition> biomes = new Dictionary<(int, int), BiomeDefinition>();

	public BiomeDefinition GetBiomeAt(int x, int z) => biomes.TryGetValue((x, z), out BiomeDefinition biome) ? biome : null;
}
