/// <summary>
/// Who may hurt whom among the mod's NPCs, their leaders and the players.
/// </summary>
public static class EntityTargetingUtilities
{
    /// <summary>
    /// True when the target takes damage from the attacker: always from no attacker (falls, fire,
    /// the world), else only when the attacker's standing lets it attack the target (another
    /// faction, and not its leader or a fellow companion).
    /// </summary>
    public static bool CanTakeDamage(EntityAlive target, EntityAlive attacker)
    {
        return attacker == null || RebirthUtilities.VerifyFactionStanding(attacker, target, false);
    }
}
