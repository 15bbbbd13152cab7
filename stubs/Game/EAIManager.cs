// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>An entity's AI: its target tasks, and the random numbers they draw.</summary>
public class EAIManager
{
	public GameRandom random = new GameRandom(7);
	/// <summary>Above 0, creatures hit by others than their target circle it instead of attacking.</summary>
	public float groupCircle;
	public readonly List<EAIBase> targetTasks = new List<EAIBase>();

	/// <summary>The target tasks of the type, or null when there are none.</summary>
	public List<T> GetTargetTasks<T>() where T : EAIBase
	{
		List<T> found = new List<T>();
		foreach (EAIBase task in targetTasks)
		{
			if (task is T t)
			{
				found.Add(t);
			}
		}
		return found.Count > 0 ? found : null;
	}
}
