// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A placed turret (junk turret, drone turret) as an entity.</summary>
public class EntityTurret : EntityAlive
{
}
