// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The jeep, and the vehicles made on it.</summary>
public class EntityVJeep : EntityDriveable
{
}
