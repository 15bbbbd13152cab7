/*
 * Replaces the killall console command with one driven by its first parameter. It walks a copy of
 * the entity list, skips players, and applies Kill to the chosen entities. A number limits enemy
 * kills to that distance from the sender. The keywords all, vehicles, turrets, whiteriver and
 * bandits add other living entities, while loot targets only non-living loot containers. The
 * original Execute never runs.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Harmony.ConsoleCmdKillAllPatches
{
	[HarmonyPatch(typeof(ConsoleCmdKillAll))]
	[HarmonyPatch("Execute")]
	public class ExecutePatch
	{
        public static void Kill(Entity entity) 
		{
			// Deals 99999 suicide damage and echoes the amount to the console.
			entity.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Suicide), 99999, false, 1f);
			SdtdConsole.Instance.Output("Gave " + 99999.ToString() + " damage to entity " + entity.GetDebugName());
		}

        public static bool Prefix(ConsoleCmdKillAll __instance, List<string> _params, CommandSenderInfo _senderInfo) 
		{
			// Any first parameter that converts to a value other than -1 is a radius, so "killall
			// 30" kills enemies within 30 units of the sender.
			bool hasRange = _params.Count > 0 && RebirthUtilities.ConvertStringToInt(_params[0]) != -1;
			int range = -1;

			if(hasRange){
				range = RebirthUtilities.ConvertStringToInt(_params[0]);
			}

			bool all = _params.Count > 0 && _params[0].EqualsCaseInsensitive("all");
			bool vehicles = _params.Count > 0 && _params[0].EqualsCaseInsensitive("vehicles");
			bool turrets = _params.Count > 0 && _params[0].EqualsCaseInsensitive("turrets");
			bool whiteRiver = _params.Count > 0 && _params[0].EqualsCaseInsensitive("whiteriver");
			bool bandits = _params.Count > 0 && _params[0].EqualsCaseInsensitive("bandits");
			bool loot = _params.Count > 0 && _params[0].EqualsCaseInsensitive("loot");
			
			// Iterating a copy keeps changes to the world's list during kills from moving the
			// indices.
			List<Entity> list = new List<Entity>(GameManager.Instance.World.Entities.list);
			for (int i = 0; i < list.Count; i++)
			{
				Entity entity = list[i];
				if (!(entity == null) && !(entity is EntityPlayer)) 
				{
					//entity is alive
					if (entity is EntityAlive && !loot) 
					{
						switch(entity) 
						{
							//entity is vehicle
							case EntityVehicle _:
							if(vehicles)
							{
								Kill(entity);
							}
							break;
							//entity is turret
							case EntityTurret _:
							if(turrets)
							{
								Kill(entity);
							}
							break;
							//entity is not vehicle or turret
							default:
							// Without a range every enemy dies, so any non-number parameter other
							// than loot, such as vehicles, also kills all enemies.
							if(EntityClass.list[entity.entityClass].bIsEnemyEntity) //entity is enemy
							{
								if(hasRange)
								{
									int playerId = GameManager.Instance.World.GetPrimaryPlayerId();
									// The sender is the remote client's entity, or the primary
									// player for a local command. With neither, the enemy is
									// spared.
									if(_senderInfo.RemoteClientInfo != null) playerId = _senderInfo.RemoteClientInfo.entityId;
									if(playerId == -1)
									{
										break;
									}
									
									Vector3i playerPos = new Vector3i(GameManager.Instance.World.Players.list.FirstOrDefault(d => d.entityId == playerId).GetPosition());
									float distance = UnityEngine.Vector3.Distance(entity.position, (UnityEngine.Vector3)playerPos);
									if(distance <= range)
									{
										Kill(entity);
										break;
									}
								} 
								else 
								{
									Kill(entity);
								}
							} 
							else 
							{
								// Non-enemies die with all, or when their Faction property matches
								// whiteriver or bandits, compared in lower case.
								if(all) // entity isn't a turret/vehicle, killall all
								{
									Kill(entity);
								}
								
								String factionInput = "";
								if(entity.EntityClass.Properties.Values.TryGetValue("Faction", out factionInput))
								{
									if(whiteRiver && factionInput.ToLower() == "whiteriver") 
									{
										Kill(entity);
									} 
									else if (bandits && factionInput.ToLower() == "bandits")
									{
										Kill(entity);
									}
								}
							}
							break;
						}
					} 
					else if(entity is EntityLootContainer && loot && !(entity is EntityAlive)) 
					{
						Kill(entity);
					}
				}
			}

			return false;
		}
	}
}
