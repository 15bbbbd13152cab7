// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The host's chase-and-attack task.</summary>
public class EAIApproachAndAttackTarget : EAIBase
{
	public EntityAlive entityTarget;
}
