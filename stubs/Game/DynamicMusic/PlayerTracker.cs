// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

namespace DynamicMusic
{
	/// <summary>Follows the local player for the dynamic music: where the player is decides what plays.</summary>
	public class PlayerTracker
	{
		public EntityPlayerLocal player;

		/// <summary>Whether the player stands in a trader's area (the trader music plays there).</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool determineTrader()
		{
			return player.world.GetTraderAreaAt(World.worldToBlockPos(player.position)) != null;
		}
	}
}
