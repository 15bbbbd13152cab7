// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A network package: written by the sender, read back by the receiver, then processed there.</summary>
public abstract class NetPackage
{
	/// <summary>The entity id of the player whose connection sent it (-1: this machine).</summary>
	public int Sender = -1;
	public int PackageId;

	public int Channel => 0;

	public virtual void read(PooledBinaryReader _reader)
	{
	}

	public virtual void write(PooledBinaryWriter _writer)
	{
	}

	public virtual int GetLength() => 0;

	public abstract void ProcessPackage(World _world, GameManager _callbacks);
}
