using System.Reflection;

/// <summary>Starts the mod once per test run, as the host does: through its IModApi class.</summary>
public static class ModStart
{
	static bool started;
	static readonly object gate = new object();

	public static void Ensure()
	{
		lock (gate)
		{
			if (started)
			{
				return;
			}
			foreach (var type in Assembly.Load("Mod").GetTypes())
			{
				if (typeof(IModApi).IsAssignableFrom(type) && !type.IsAbstract)
				{
					((IModApi)System.Activator.CreateInstance(type)).InitMod(new Mod("Rebirth"));
				}
			}
			started = true;
		}
	}
}
