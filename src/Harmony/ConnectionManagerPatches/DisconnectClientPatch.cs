/*
 * Before a client is disconnected, clears the player's tile entity access, resets
 * purgePrefabsLoaded and releases the player's hires. Returning true lets the original
 * DisconnectClient run afterwards.
 */
using HarmonyLib;

namespace Harmony.ConnectionManagerPatches
{
	[HarmonyPatch(typeof(ConnectionManager))]
	[HarmonyPatch("DisconnectClient")]
	public class DisconnectClientPatch
	{
		public static bool Prefix(ConnectionManager __instance, ClientInfo _cInfo, bool _bShutdown = false, bool _clientDisconnect = false)
		{
            #region player leaving
            RebirthUtilities.removeTileEntityAccess(_cInfo.entityId);
			RebirthVariables.purgePrefabsLoaded = false;

            World world = (World)(object)GameManager.Instance.World;
            // Every hire of the leaving player is marked not spawned. Order 1 hires are also reset
            // to CurrentOrder 10 with the player as $Leader, and order 1 and 2 hires lose their
            // chunk observer.
            foreach (RebirthManager.hireInfo entity in RebirthManager.playerHires)
            {
                //clear up leader/guard settings for player hire
                if (entity.playerID == _cInfo.entityId && entity.order == 1)
                {
                    //companion
                    EntityNPCRebirth entityCompanion = GameManager.Instance.World.GetEntity(entity.hireID) as EntityNPCRebirth;
					// Unity's bool conversion is false for null or destroyed objects, so a hire
					// missing from the world is skipped.
					if((bool)entityCompanion){
						entityCompanion.guardPosition = UnityEngine.Vector3.zero;
						entityCompanion.HideNPC(false);
						entityCompanion.Buffs.SetCustomVar("CurrentOrder", 10f, true);
						entityCompanion.Buffs.SetCustomVar("$Leader", _cInfo.entityId, true);
					}
                }
                if (entity.playerID == _cInfo.entityId && (entity.order == 1 || entity.order == 2))
                {
                    //Remove the entities loaded-in chunks
                    for (int i = 0; i < RebirthManager.observers.Count; i++)
                    {
                        if (RebirthManager.observers[i].entityID == entity.hireID)
                        {
                            GameManager.Instance.RemoveChunkObserver(RebirthManager.observers[i].observerRef);
                            RebirthManager.observers.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (entity.playerID == _cInfo.entityId)
                {
                    //playerSpawned
                    entity.playerSpawned = false;
                }
            }
            #endregion
            return true;
		}
	}
}
