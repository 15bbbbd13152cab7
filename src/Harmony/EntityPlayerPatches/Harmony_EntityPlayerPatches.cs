/*
 * Harmony patches that change player teleporting, both gamestage getters, the handling of incoming
 * damage and the award of kill experience. The gamestage patches are postfixes that throw away the
 * stock result and compute their own. The damage and kill-XP prefixes return false, so their own
 * version runs in place of the original. Gamestage starts from player level, scaled by
 * RebirthVariables and the GameStageAdd stat, and is cut by the $GamestageDecrease buff variable.
 * Both the gamestage getter and kill XP check for horde night through
 * RebirthUtilities.IsHordeNight.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.EntityPlayerPatches
{
	/// <summary>
	/// Before each teleport, adds the "ZalroDexDelay-5" buff with its default duration, then lets
	/// the stock Teleport run.
	/// </summary>
	[HarmonyPatch(typeof(EntityPlayer))]
	[HarmonyPatch("Teleport")]
	public static class TeleportPatch
	{
		public static bool Prefix(EntityPlayer __instance, Vector3 _pos, float _dir)
		{
			__instance.Buffs.AddBuff("ZalroDexDelay-5", -1, true, false, -1);
			return true;
		}
	}
	
	/// <summary>
	/// Recomputes the unmodified gamestage from level alone, without the quest and biome terms that
	/// gameStagePatch adds. GameStage passive effects then adjust it before it is floored.
	/// </summary>
	[HarmonyPatch(typeof(EntityPlayer))]
	[HarmonyPatch("unModifiedGameStage")]
	[HarmonyPatch(MethodType.Getter)]
	public static class unModifiedGameStagePatch
	{
        public static void Postfix(EntityPlayer __instance, ref int __result, QuestJournal ___QuestJournal, ulong ___gameStageBornAtWorldTime)
        {
            // Example: level 20, a multiplier of 0.5 and GameStageAdd of 1 give 10.
            float num = (float)__instance.Progression.Level * RebirthVariables.playerLevelGamestageMultiplier * GameStats.GetFloat(EnumGameStats.GameStageAdd);

            float GamestageDecrease = __instance.Buffs.GetCustomVar("$GamestageDecrease", 0);
            // Only a positive decrease applies, as a fraction: 0.2 turns 10 into 8, and 1 or more
            // brings the stage to zero or below.
            if (GamestageDecrease > 0)
            {
                num = num - (num * GamestageDecrease);
            }

            __result = Mathf.FloorToInt(EffectManager.GetValue(PassiveEffects.GameStage, null, num, __instance, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, false, false));
        }
    }
	
	/// <summary>
	/// On horde night this matches the unmodified getter. On other nights, quest and biome
	/// modifiers are applied before passive effects.
	/// </summary>
	[HarmonyPatch(typeof(EntityPlayer))]
	[HarmonyPatch("gameStage")]
	[HarmonyPatch(MethodType.Getter)]
	public static class gameStagePatch
	{
        public static void Postfix(EntityPlayer __instance, ref int __result, QuestJournal ___QuestJournal, ulong ___gameStageBornAtWorldTime)
        {
            float num = (float)__instance.Progression.Level * RebirthVariables.playerLevelGamestageMultiplier * GameStats.GetFloat(EnumGameStats.GameStageAdd);

            float GamestageDecrease = __instance.Buffs.GetCustomVar("$GamestageDecrease", 0);
            if (GamestageDecrease > 0)
            {
                num = num - (num * GamestageDecrease);
            }

            if (RebirthUtilities.IsHordeNight())
            {
                num = Mathf.FloorToInt(EffectManager.GetValue(PassiveEffects.GameStage, null, num, __instance, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, false, false));
                __result = (int)num;
            }
            else
            {
                float questGamestageMod = 0f;
                float questGamestageBonus = 0f;
                // Quest terms count only while the journal has an active quest; otherwise they
                // stay zero.
                if(___QuestJournal.ActiveQuest != null)
                {
                    questGamestageMod = ___QuestJournal.ActiveQuest.QuestClass.GameStageMod;
                    questGamestageBonus = ___QuestJournal.ActiveQuest.QuestClass.GameStageBonus;
                }
                
                float biomeGamestageMod = 0f;
                float biomeGamestageBonus = 0f;
                // The biome the player stands on is used when known. Otherwise the biome provider
                // is asked at the truncated x and z position. If that also gives null, the biome
                // terms stay zero.
                if(__instance.biomeStandingOn != null)
                {
                    biomeGamestageMod = __instance.biomeStandingOn.GameStageMod;
                    biomeGamestageBonus = __instance.biomeStandingOn.GameStageBonus;
                }
                else
                {
                    BiomeDefinition biomeAt = GameManager.Instance.World.ChunkCache.ChunkProvider.GetBiomeProvider().GetBiomeAt((int)__instance.position.x, (int)__instance.position.z);
                    if (biomeAt != null)
                    {
                        biomeGamestageMod = biomeAt.GameStageMod;
                        biomeGamestageBonus = biomeAt.GameStageBonus;
                    }
                }

                // Mods scale and bonuses add. A base of 8 with quest mod 0.1, biome mod 0.5 and
                // bonuses 2 and 3 gives 8 × 1.6 + 5 = 17.8 before effects and flooring.
                num = num * (1f + questGamestageMod + biomeGamestageMod) + (questGamestageBonus + biomeGamestageBonus);
                __result = Mathf.FloorToInt(EffectManager.GetValue(PassiveEffects.GameStage, null, num, __instance, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, false, false));
            }
        }
    }

    /// <summary>
    /// Replaces DamageEntity. It first applies filters for mount protection, named explosions and
    /// faction standing. It then checks the consecutive-damage timeout, friendly fire, shared flags
    /// and god mode, and finally applies sneak bonus, resistance, local damage and network sync.
    /// </summary>
    [HarmonyPatch(typeof(EntityPlayer))]
    [HarmonyPatch("DamageEntity")]
    public class DamageEntityPatch
    {
        /// <summary>
        /// Rejected hits set __result to -1 (timeout, friendly fire, shared flag, god mode) or 0
        /// (explosion or faction filters). An applied hit sets it to ModStrength. Every path
        /// returns false.
        /// </summary>
        static bool Prefix(EntityPlayer __instance, ref int __result, DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale, ref float ___accumulatedDamageResisted)
        {
            //Determine who the source of damage is:
            EntityAlive entity_ea = (__instance.world).GetEntity(_damageSource.getEntityId()) as EntityAlive;

            // The ZalroDexProcessRespawnDebuffs buff forces alliance false. That disables mount
            // redirection and makes hits from an EntityAliveV2 get dropped below.
            bool alliance = RebirthUtilities.VerifyFactionStanding(entity_ea, __instance, false, false);
            if (__instance.Buffs.HasBuff("ZalroDexProcessRespawnDebuffs"))
            {
                alliance = false;
            }

            // When allied and mounted, the mount can absorb the hit. It must be an EntityAlive
            // without the noprotection tag and with more than 1 health. It then takes ten times
            // the strength (a strength 5 hit deals 50) and the player takes nothing.
            if (__instance.AttachedToEntity)
            {

                //If player is mounted on top of entity, return
                if (alliance)
                {
                    EntityAlive targetEntity = (__instance.AttachedToEntity as EntityAlive);
                    if (targetEntity != null)
                    {
                        if (!targetEntity.HasAnyTags(FastTags<TagGroup.Global>.Parse("noprotection")) && targetEntity.Health > 1)
                        {
                            targetEntity.DamageEntity(_damageSource, _strength * 10, _criticalHit, _impulseScale);
                            // For EntityAliveV2 attackers, the sound follows the held item's first
                            // matching tag in the order ranged, organic, metal, wood; no sound
                            // plays if none match.
                            if (entity_ea is EntityAliveV2)
                            {
                                if (entity_ea.inventory.holdingItem.HasAnyTags(FastTags<TagGroup.Global>.Parse("ranged")))
                                    Audio.Manager.PlayInsidePlayerHead("bullethitmetal", __instance.entityId);
                                else if (entity_ea.inventory.holdingItem.HasAnyTags(FastTags<TagGroup.Global>.Parse("organic")))
                                    Audio.Manager.PlayInsidePlayerHead("organichitmetal", __instance.entityId);
                                else if (entity_ea.inventory.holdingItem.HasAnyTags(FastTags<TagGroup.Global>.Parse("metal")))
                                    Audio.Manager.PlayInsidePlayerHead("metalhitmetal", __instance.entityId);
                                else if (entity_ea.inventory.holdingItem.HasAnyTags(FastTags<TagGroup.Global>.Parse("wood")))
                                    Audio.Manager.PlayInsidePlayerHead("woodhitmetal", __instance.entityId);
                            }
                            else
                            {
                                Audio.Manager.PlayInsidePlayerHead("organichitmetal", __instance.entityId); // default hit sound
                            }

                            return false;
                        }
                    }
                }

            }

            // Items named auraExplosion or otherExplosion are dropped with result 0 before the
            // later checks.
            if (_damageSource.ItemClass != null)
            {
                if (_damageSource.ItemClass.GetItemName() == "auraExplosion")
                {
                    __result = 0;
                    return false;
                }
                if (_damageSource.ItemClass.GetItemName() == "otherExplosion")
                {
                    __result = 0;
                    return false;
                }
            }

            // Hits from an EntityAliveV2 pass only when alliance is true.
            if (entity_ea != null && entity_ea is EntityAliveV2)
            {
                if (!alliance)
                {
                    __result = 0;
                    return false;
                }
            }

            EnumDamageSource enumDamageSource = _damageSource.GetSource();
            // Sources flagged to ignore consecutive damage, other than Internal, are rejected if
            // the same source kind hit within the last 30 game ticks. An accepted hit restarts
            // that source's timer.
            if (_damageSource.IsIgnoreConsecutiveDamages() && enumDamageSource != EnumDamageSource.Internal)
            {
                if (__instance.damageSourceTimeouts.ContainsKey(enumDamageSource) && ((GameTimer.Instance.ticks - __instance.damageSourceTimeouts[enumDamageSource]) < 30ul))
                {
                    if(RebirthVariables.noHit)
                    {
                        Log.Out("EntityPlayerPatches-DamageEntity NO HIT, damageSourceTimeouts");
                    }
                    __result = -1;
                    return false;
                }
                __instance.damageSourceTimeouts[enumDamageSource] = GameTimer.Instance.ticks;
            }
            EntityAlive entityAlive = __instance.world.GetEntity(_damageSource.getEntityId()) as EntityAlive;
            if (!__instance.FriendlyFireCheck(entityAlive))
            {
                if (RebirthVariables.noHit)
                {
                    Log.Out("EntityPlayerPatches-DamageEntity NO HIT, FriendlyFireCheck: " + __instance.FriendlyFireCheck(entityAlive).ToString());
                }
                __result = -1;
                return false;
            }
            bool flag = _damageSource.GetDamageType() == EnumDamageTypes.Suicide;
            // Non-suicide damage is rejected when attacker and player both have bit value 2 set in
            // entityFlags. Any damage is rejected in god mode.
            if ((!flag && entityAlive && ((int)(__instance.entityFlags & entityAlive.entityFlags) & 2) > 0) || __instance.IsGodMode.Value)
            {
                if (RebirthVariables.noHit)
                {
                    Log.Out("EntityPlayerPatches-DamageEntity NO HIT, entityFlags: " + __instance.entityFlags.ToString());
                }
                __result = -1;
                return false;
            }
            if (!__instance.IsDead() && entityAlive)
            {
                // A positive DamageBonus on the attacker becomes the source multiplier and is
                // tagged as a sneak bonus. This applies only while the player is alive.
                float value = EffectManager.GetValue(PassiveEffects.DamageBonus, null, 0f, entityAlive, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, true, false);
                if (value > 0f)
                {
                    _damageSource.DamageMultiplier = value;
                    _damageSource.BonusDamageType = EnumDamageBonusType.Sneak;
                }
            }
            float value2 = EffectManager.GetValue(PassiveEffects.GeneralDamageResist, null, 0f, __instance, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, true, false);
            // Resistance removes whole points and carries the fraction over. Strength 10 with
            // resist 0.15 removes 1 and stores 0.5, so the next such hit removes 2 and stores 0.
            float num = (float)_strength * value2 + __instance.accumulatedDamageResisted;
            int num2 = (int)num;
            __instance.accumulatedDamageResisted = num - num2;
            _strength -= num2;
            // The reduced damage is applied locally and the response is packaged. A client sends
            // it to the server, and the server forwards it to tracked players.
            DamageResponse _dmResponse = __instance.damageEntityLocal(_damageSource, _strength, _criticalHit, _impulseScale);
            NetPackage _package = NetPackageManager.GetPackage<NetPackageDamageEntity>().Setup(__instance.entityId, _dmResponse);
            if (__instance.world.IsRemote())
            {
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(_package, false);
            }
            else
            {
                // Nobody is excluded for suicide damage, for CreatorEntityId -2, or when the
                // creator entity exists and is not remote. In all other cases the attacker's id is
                // excluded.
                int exceptThisEntityIdOwner = -1;
                if (!flag && _damageSource.CreatorEntityId != -2)
                {
                    exceptThisEntityIdOwner = _damageSource.getEntityId();
                    if (_damageSource.CreatorEntityId != -1)
                    {
                        Entity entity = __instance.world.GetEntity(_damageSource.CreatorEntityId);
                        if (entity && !entity.isEntityRemote)
                        {
                            exceptThisEntityIdOwner = -1;
                        }
                    }
                }
                __instance.world.entityDistributer.SendPacketToTrackedPlayersAndTrackedEntity(__instance.entityId, exceptThisEntityIdOwner, _package, false);
            }
            if (RebirthVariables.noHit)
            {
                Log.Out("EntityPlayerPatches-DamageEntity NO HIT, __result: " + __result.ToString());
            }
            __result = _dmResponse.ModStrength;
            return false;
        }
        /// <summary>
        /// Harmony still runs this postfix after the prefix. If the player is left at 0 health by
        /// an EntityZombie, $ZombieKilledMe records 3 for radiated, 2 for feral and 1 otherwise,
        /// with radiated checked first.
        /// </summary>
        static void Postfix(EntityPlayer __instance, ref int __result, DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
        {
            
            if (__instance.Health == 0 )
            {
                EntityAlive entity_ea = (__instance.world).GetEntity(_damageSource.getEntityId()) as EntityAlive;
                if (entity_ea != null && entity_ea is EntityZombie)
                {
                    if(entity_ea.HasAnyTags(FastTags<TagGroup.Global>.Parse("radiated")))
                        __instance.Buffs.SetCustomVar("$ZombieKilledMe", 3, true);
                    else if (entity_ea.HasAnyTags(FastTags<TagGroup.Global>.Parse("feral")))
                        __instance.Buffs.SetCustomVar("$ZombieKilledMe", 2, true);
                    else
                        __instance.Buffs.SetCustomVar("$ZombieKilledMe", 1, true);
                }
            }
        }
    }

    /// <summary>
    /// Replaces kill XP. The victim's ExperienceValue passes through ExpGain effects, the
    /// xpModifier, party sharing and the horde-night multiplier, truncating to int at each step.
    /// The result is then awarded locally or sent as a package.
    /// </summary>
    [HarmonyPatch(typeof(EntityPlayer))]
    [HarmonyPatch("AddKillXP")]
    public class AddKillXPPatch
    {
        static bool Prefix(EntityPlayer __instance, EntityAlive killedEntity, float xpModifier = 1f)
        {
            int value = EntityClass.list[killedEntity.entityClass].ExperienceValue;
            value = (int)EffectManager.GetValue(PassiveEffects.ExpGain, killedEntity.inventory.holdingItemItemValue, (float)value, killedEntity, null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, false, false);
            if (xpModifier != 1f)
            {
                value = (int)((float)value * xpModifier);
            }
            if (__instance.IsInParty())
            {
                value = __instance.Party.GetPartyXP(__instance, value);
            }
            // Horde night experiences a higher kill XP :]
            if(RebirthUtilities.IsHordeNight())
            {
                // Example: 100 XP with modifier 0.5 gives 50, and a horde multiplier of 1.5 then
                // gives 75.
                float bonusXP = (float)value * RebirthVariables.hordeNightXPMultiplier;
                value = (int)bonusXP;
            }

            // A non-remote player gets the XP through Progression directly, and its stats are
            // flagged as changed for sync.
            if (!__instance.isEntityRemote)
            {
                __instance.Progression.AddLevelExp(value, "_xpFromKill", Progression.XPTypes.Kill, true, true);
                __instance.bPlayerStatsChanged = true;
            }
            else // client
            {
                NetPackageEntityAddExpClient package = NetPackageManager.GetPackage<NetPackageEntityAddExpClient>().Setup(__instance.entityId, value, Progression.XPTypes.Kill);
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(package, false, __instance.entityId, -1, -1, null, 192);
            }

            // SharedKillServer is called only when xpModifier is exactly 1, so scaled calls never
            // trigger it.
            if (xpModifier == 1f)
            {
                GameManager.Instance.SharedKillServer(killedEntity.entityId, __instance.entityId, xpModifier);
            }
            return false;
        }
    }
}
