using System;
using System.Linq;
using System.Reflection;

// Does the host game's part at start, and no more: finds the mod's IModApi class in the mod
// assembly, calls InitMod, and prints the methods that Harmony patched.
public static class Program
{
	public static int Main()
	{
		Assembly modAssembly = Assembly.Load("Mod");
		Type entry = modAssembly.GetTypes().Single(t => typeof(IModApi).IsAssignableFrom(t) && !t.IsAbstract);
		var mod = new Mod("zzz_REBIRTH__Utils", System.IO.Path.Combine(AppContext.BaseDirectory, "Mods", "zzz_REBIRTH__Utils"));
		var api = (IModApi)Activator.CreateInstance(entry);
		api.InitMod(mod);
		Console.WriteLine("Started " + entry.FullName + " from " + modAssembly.GetName().Name);
		foreach (MethodBase method in HarmonyLib.Harmony.GetAllPatchedMethods().OrderBy(m => m.DeclaringType?.FullName).ThenBy(m => m.Name))
		{
			Console.WriteLine("patched: " + method.DeclaringType?.FullName + "." + method.Name);
		}
		return 0;
	}
}
