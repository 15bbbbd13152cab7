// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The host's buff action that removes the buffs named by "buff" from its targets.</summary>
public class MinEventActionRemoveBuff : MinEventActionBuffModifierBase
{
	public override void Execute(MinEventParams _params)
	{
		foreach (EntityAlive target in targets)
		{
			foreach (string buffName in buffNames)
			{
				target.Buffs.RemoveBuff(buffName);
			}
		}
	}
}
