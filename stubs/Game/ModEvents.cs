// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;

/// <summary>The events mods can register handlers for.</summary>
public static class ModEvents
{
	public static readonly ModEvent<Chunk> CalcChunkColorsDone = new ModEvent<Chunk>();
	/// <summary>The host started a game in the world: its entity classes and groups are loaded.</summary>
	public static readonly ModEvent<World> GameStartDone = new ModEvent<World>();
}

public class ModEvent<T>
{
	readonly List<Action<T>> handlers = new List<Action<T>>();

	public void RegisterHandler(Action<T> _handler) => handlers.Add(_handler);

	public void UnregisterHandler(Action<T> _handler) => handlers.Remove(_handler);

	public void Invoke(T _data)
	{
		foreach (Action<T> handler in handlers.ToArray())
		{
			handler(_data);
		}
	}
}
