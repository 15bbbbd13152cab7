using HarmonyLib;
using System;

namespace Harmony.EntityFactoryPatches
{
    /// <summary>
    /// Replaces the game's type lookup: common entity classes map straight to their types, and any
    /// other name goes through reflection.
    /// </summary>
    [HarmonyPatch(typeof(EntityFactory))]
    [HarmonyPatch("GetEntityType")]
    public class GetEntityTypePatch
    {
        public static bool Prefix(EntityFactory __instance, ref Type __result, string _className)
        {
            switch (_className)
            {
                case "EntityAlive":
                    __result = typeof(EntityAlive);
                    return false;
                case "EntityAnimal":
                    __result = typeof(EntityAnimal);
                    return false;
                case "EntityAnimalRabbit":
                    __result = typeof(EntityAnimalRabbit);
                    return false;
                case "EntityAnimalStag":
                    __result = typeof(EntityAnimalStag);
                    return false;
                case "EntityBandit":
                    __result = typeof(EntityBandit);
                    return false;
                case "EntityEnemyAnimal":
                    __result = typeof(EntityEnemyAnimal);
                    return false;
                case "EntityHuman":
                    __result = typeof(EntityHuman);
                    return false;
                case "EntityNPC":
                    __result = typeof(EntityNPC);
                    return false;
                case "EntityPlayer":
                    __result = typeof(EntityPlayer);
                    return false;
                case "EntityZombie":
                    __result = typeof(EntityZombie);
                    return false;
            }
            // Type.GetType only finds names from the calling assembly or mscorlib unless the name
            // is assembly-qualified, so a name the mod lacks is looked up among the host's types
            // (the assembly of EntityAlive); a miss in both returns null and is passed on.
            Log.Warning("GetEntityType slow lookup for {0}", new object[] { _className });
            __result = Type.GetType(_className) ?? typeof(EntityAlive).Assembly.GetType(_className);
            // The original lookup never runs, even for unknown names.
            return false;
        }
    }
}
