// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace Twitch
{
	/// <summary>The stream integration: it learns who killed a streaming player (kept here).</summary>
	public class TwitchManager
	{
		public static TwitchManager Current = new TwitchManager();

		public readonly List<(EntityPlayer player, EntityAlive killer, Vector3i position)> Killers = new List<(EntityPlayer, EntityAlive, Vector3i)>();

		public void CheckKiller(EntityPlayer _player, EntityAlive _killer, Vector3i _position) => Killers.Add((_player, _killer, _position));
	}
}
