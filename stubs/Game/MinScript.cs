// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A small script a sleeper volume runs when woken (sounds, effects); keeps its runs.</summary>
public class MinScript
{
	public readonly List<(SleeperVolume volume, EntityPlayer player, float countScale)> Runs = new List<(SleeperVolume, EntityPlayer, float)>();

	public void Run(SleeperVolume _sv, EntityPlayer _player, float _countScale) => Runs.Add((_sv, _player, _countScale));
}
