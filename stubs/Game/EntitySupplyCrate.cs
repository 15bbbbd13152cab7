// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A supply crate dropped from the air.</summary>
public class EntitySupplyCrate : Entity
{
}
