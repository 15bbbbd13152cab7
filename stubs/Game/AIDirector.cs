// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The director of the world's AI events, made of components.</summary>
public class AIDirector
{
	public readonly List<object> components = new List<object>();
	public World World;
	public GameRandom random = new GameRandom(1);

	public static void LogAI(string _format, params object[] _args) => Log.Out(string.Format(_format, _args));

	public static void LogAIExtra(string _s) => Log.Out(_s);

	public T GetComponent<T>() where T : class
	{
		foreach (object component in components)
		{
			if (component is T found)
			{
				return found;
			}
		}
		return null;
	}
}
