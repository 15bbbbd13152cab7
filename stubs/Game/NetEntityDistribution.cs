// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Sends an entity's packages to the players that track it: on one machine, to its own client side.</summary>
public class NetEntityDistribution
{
	public void SendPacketToTrackedPlayersAndTrackedEntity(int _entityId, int _excludePlayer, NetPackage _package, bool _inRangeOnly = false)
	{
		ConnectionManager.Instance.SendPackage(_package);
	}
}
