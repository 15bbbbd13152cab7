// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The world's scheduled block updates: each runs the block's UpdateTick when its tick comes.</summary>
public class WorldBlockTicker
{
	public readonly World world;
	public readonly List<(int clrIdx, Vector3i pos, int blockID, ulong dueTick)> Scheduled = new List<(int, Vector3i, int, ulong)>();

	public WorldBlockTicker(World _world)
	{
		world = _world;
	}

	public void AddScheduledBlockUpdate(int _clrIdx, Vector3i _blockPos, int _blockID, ulong _ticks)
	{
		Scheduled.Add((_clrIdx, _blockPos, _blockID, world.worldTime + _ticks));
	}

	/// <summary>Moves the world's clock on tick by tick, running each update that falls due while its block is still there.</summary>
	public void Advance(ulong _ticks)
	{
		for (ulong t = 0; t < _ticks; t++)
		{
			world.worldTime++;
			foreach (var update in Scheduled.FindAll(u => u.dueTick <= world.worldTime))
			{
				Scheduled.Remove(update);
				BlockValue blockValue = world.GetBlock(update.clrIdx, update.pos);
				if (blockValue.type == update.blockID)
				{
					blockValue.Block.UpdateTick(world, update.clrIdx, update.pos, blockValue, false, 0UL, world.GetGameRandom());
				}
			}
		}
	}
}
