// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An enemy (zombies, enemy animals); a horde zombie belongs to a wandering horde.</summary>
public class EntityEnemy : EntityAlive
{
	public bool IsHordeZombie;
}
