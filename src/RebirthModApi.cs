using System.Reflection;

/// <summary>
/// The mod's start: the host finds this class by its IModApi interface and calls InitMod, which
/// applies every Harmony patch in the mod's assembly. Each game the host starts, the spawn pools
/// are built anew from the host's entity groups (RebirthUtilities.BuildSpawnGroups).
/// </summary>
public class RebirthModApi : IModApi
{
	public void InitMod(Mod _modInstance)
	{
		var harmony = new HarmonyLib.Harmony(GetType().ToString());
		harmony.PatchAll(Assembly.GetExecutingAssembly());
		ModEvents.GameStartDone.RegisterHandler(_world => RebirthUtilities.BuildSpawnGroups());
	}
}
