/*
 * Prefix on the spawn selection window's Open. When the game is being entered and the skip option
 * is off, it clears _enteringGame and starts spawning at once; the original Open then runs with
 * the changed flag.
 */
using HarmonyLib;
namespace Harmony.XUiC_SpawnSelectionWindowPatches
{

    [HarmonyPatch(typeof(XUiC_SpawnSelectionWindow))]
    [HarmonyPatch("Open")]
    public class OpenPatch
    {
        public static bool Prefix(XUiC_SpawnSelectionWindow __instance, LocalPlayerUI _playerUi, bool _chooseSpawnPosition, ref bool _enteringGame)
        {
            if (!_enteringGame || RebirthVariables.customSkipSpawnConfirmation)
            {
                return true;
            }
            else
            {
                // A server host is allowed to spawn directly, while a client asks the server to
                // spawn.
                _enteringGame = false;
                if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
                {
                    GameManager.Instance.canSpawnPlayer = true;
                }
                else
                {
                    GameManager.Instance.RequestToSpawn();
                }
                return true;
            }
        }
    }

}
