// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>The console command "killall": kills every enemy in the world.</summary>
public class ConsoleCmdKillAll
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Execute(List<string> _params, CommandSenderInfo _senderInfo)
	{
		foreach (Entity entity in new List<Entity>(GameManager.Instance.World.Entities.list))
		{
			if (entity is EntityEnemy)
			{
				entity.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Suicide), 99999, false, 1f);
			}
		}
	}
}
