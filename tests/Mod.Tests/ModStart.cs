using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the mod once, before any test runs, as the host does at start: through its IModApi
/// class. Every test then runs with the mod's patches applied, as in the game.
/// </summary>
public static class ModStart
{
	[ModuleInitializer]
	public static void Start()
	{
		foreach (var type in Assembly.Load("Mod").GetTypes())
		{
			if (typeof(IModApi).IsAssignableFrom(type) && !type.IsAbstract)
			{
				((IModApi)System.Activator.CreateInstance(type)).InitMod(new Mod("zzz_REBIRTH__Utils"));
			}
		}
	}
}
