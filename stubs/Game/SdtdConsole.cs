// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The game's console: keeps every line it printed.</summary>
public class SdtdConsole
{
	public static SdtdConsole Instance;

	public readonly List<string> Lines = new List<string>();

	public void Output(string _line) => Lines.Add(_line);
}
