// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Who sent a console command: a remote client, or this machine (RemoteClientInfo null).</summary>
public struct CommandSenderInfo
{
	public ClientInfo RemoteClientInfo;
}
