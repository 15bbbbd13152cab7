// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.IO;

public class PooledBinaryWriter : BinaryWriter
{
	public PooledBinaryWriter(Stream _stream) : base(_stream)
	{
	}
}
