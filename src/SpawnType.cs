/// <summary>What an entity event spawns.</summary>
public enum SpawnType
{
    None,
    Zombies,
    ZombieAnimals
}
