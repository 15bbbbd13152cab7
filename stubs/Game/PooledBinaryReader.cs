// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.IO;

public class PooledBinaryReader : BinaryReader
{
	public PooledBinaryReader(Stream _stream) : base(_stream)
	{
	}
}
