// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The game's log: keeps each line so that a run shows what was logged.</summary>
public static class Log
{
	public static readonly List<string> Lines = new List<string>();

	public static void Out(string _s) => Lines.Add(_s);

	public static void Warning(string _format, params object[] _args) => Lines.Add(string.Format(_format, _args));

	public static void Error(string _s) => Lines.Add(_s);
}
