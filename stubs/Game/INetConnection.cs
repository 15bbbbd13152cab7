// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A connection to another machine: packages queued on it are sent.</summary>
public interface INetConnection
{
	void AddToSendQueue(NetPackage _package);

	void FlushSendQueue();
}
