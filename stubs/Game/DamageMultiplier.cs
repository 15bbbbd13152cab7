// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A weapon's damage multipliers per target group.</summary>
public class DamageMultiplier
{
}
