/// <summary>
/// Three small count records: SpawnedPrefab keys a count by biome and difficulty, PurgeBiome by
/// biome alone, and DiscoveryTier by difficulty alone. Every property has a public setter, so
/// counts can be changed after construction.
/// </summary>
public class SpawnedPrefab
{
    public string biome { get; set; }
    public int count { get; set; }
    public int difficulty { get; set; }

    public SpawnedPrefab(string _biome, int _count, int _difficulty)
    {
        this.biome = _biome;
        this.count = _count;
        this.difficulty = _difficulty;
    }
}

public class PurgeBiome
{
    public string biome { get; set; }
    public int count { get; set; }

    public PurgeBiome(string _biome, int _count)
    {
        this.biome = _biome;
        this.count = _count;
    }
}

public class DiscoveryTier
{
    public int difficulty { get; set; }
    public int count { get; set; }

    public DiscoveryTier(int _difficulty, int _count)
    {
        this.difficulty = _difficulty;
        this.count = _count;
    }
}
