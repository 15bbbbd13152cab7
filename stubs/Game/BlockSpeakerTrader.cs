// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>The trader's speaker block: plays its open and close announcements.</summary>
public class BlockSpeakerTrader : Block
{
	public readonly List<string> SoundsPlayed = new List<string>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayOpen(Vector3i _blockPos)
	{
		SoundsPlayed.Add("open " + _blockPos);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayClose(Vector3i _blockPos)
	{
		SoundsPlayed.Add("close " + _blockPos);
	}
}
