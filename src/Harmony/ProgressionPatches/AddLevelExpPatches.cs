/*
 * Harmony postfix on Progression.AddLevelExp that raises the local player's ZalroDexAscension and
 * ZalroDexRebirth progression levels after XP is granted. Each one gets a tier from 1 to 10,
 * chosen by which band of configured level thresholds the progression's current Level falls in. A
 * tier is only ever raised, never lowered. When a tier goes up, the code shows a HUD message,
 * writes the new level and sets the stats-changed flags. The two blocks are independent, each
 * gated by its own RebirthVariables switch, and both can run on one call.
 */
using HarmonyLib;
using Platform;
using UnityEngine;
using System.Reflection.Emit;
using InControl;

namespace Harmony.ProgressionPatches
{
	[HarmonyPatch(typeof(Progression))]
	[HarmonyPatch("AddLevelExp")]
	public class AddLevelExpPatches
	{
		/// <summary>
		/// This runs after AddLevelExp, so __instance.Level already includes any level-up from this
		/// grant. ___parent is the Progression's private parent field, which Harmony injects by
		/// name.
		/// </summary>
		static void Postfix(Progression __instance, int _exp, string _cvarXPName, Progression.XPTypes _xpType, bool useBonus, EntityAlive ___parent)
		{
			if (RebirthVariables.customAscension)
			{
				// Only the local player is handled. Remote players and other entities fall through
				// unchanged.
				if (___parent as EntityPlayerLocal != null)
				{
					var __entityPlayerLocal = ___parent as EntityPlayerLocal;

					// These are ten level thresholds for the ascension tiers. Tier n applies when
					// Level is at least constant n and below constant n+1, and tier 10 has no
					// upper bound.
					var varZalroDexAscension01_Cst = RebirthVariables.localConstants["$varZalroDexAscension01_Cst"];
					var varZalroDexAscension02_Cst = RebirthVariables.localConstants["$varZalroDexAscension02_Cst"];
					var varZalroDexAscension03_Cst = RebirthVariables.localConstants["$varZalroDexAscension03_Cst"];
					var varZalroDexAscension04_Cst = RebirthVariables.localConstants["$varZalroDexAscension04_Cst"];
					var varZalroDexAscension05_Cst = RebirthVariables.localConstants["$varZalroDexAscension05_Cst"];
					var varZalroDexAscension06_Cst = RebirthVariables.localConstants["$varZalroDexAscension06_Cst"];
					var varZalroDexAscension07_Cst = RebirthVariables.localConstants["$varZalroDexAscension07_Cst"];
					var varZalroDexAscension08_Cst = RebirthVariables.localConstants["$varZalroDexAscension08_Cst"];
					var varZalroDexAscension09_Cst = RebirthVariables.localConstants["$varZalroDexAscension09_Cst"];
					var varZalroDexAscension10_Cst = RebirthVariables.localConstants["$varZalroDexAscension10_Cst"];

					int playerLevel = __entityPlayerLocal.Progression.GetLevel();

					bool hasLevelChanged = false;
					int level = 0;

					var ProgressionValueAscension = __entityPlayerLocal.Progression.GetProgressionValue("ZalroDexAscension");

					// The current stored tier is the starting point, so the comparisons below can
					// only move it upward.
					if (ProgressionValueAscension != null)
					{
						level = ProgressionValueAscension.Level;
					}
					else
					{
						// This return leaves the whole postfix, so a player without
						// ZalroDexAscension also skips the Rebirth block below.
						return;
					}

					// Each branch checks both bounds. For example, with constant 03 at 30,
					// constant 04 at 40 and Level 35, only the tier 3 branch matches. A Level
					// below constant 01 matches no branch and leaves the tier alone.
					if ((__instance.Level >= varZalroDexAscension01_Cst) && (__instance.Level < varZalroDexAscension02_Cst))
					{
						// If the stored tier is already 1 or higher, nothing changes. The same
						// rule holds in every branch, so a tier 5 player at Level 35 stays at 5.
						if (level < 1)
						{
							level = 1;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension02_Cst) && __instance.Level < varZalroDexAscension03_Cst)
					{
						if (level < 2)
						{
							level = 2;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension03_Cst) && __instance.Level < varZalroDexAscension04_Cst)
					{
						if (level < 3)
						{
							level = 3;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension04_Cst) && __instance.Level < varZalroDexAscension05_Cst)
					{
						if (level < 4)
						{
							level = 4;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension05_Cst) && __instance.Level < varZalroDexAscension06_Cst)
					{
						if (level < 5)
						{
							level = 5;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension06_Cst) && __instance.Level < varZalroDexAscension07_Cst)
					{
						if (level < 6)
						{
							level = 6;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension07_Cst) && __instance.Level < varZalroDexAscension08_Cst)
					{
						if (level < 7)
						{
							level = 7;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension08_Cst) && __instance.Level < varZalroDexAscension09_Cst)
					{
						if (level < 8)
						{
							level = 8;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexAscension09_Cst) && __instance.Level < varZalroDexAscension10_Cst)
					{
						if (level < 9)
						{
							level = 9;
							hasLevelChanged = true;
						}
					}
					else if (__instance.Level >= varZalroDexAscension10_Cst)
					{
						if (level < 10)
						{
							level = 10;
							hasLevelChanged = true;
						}
					}

					// Nothing is written, flagged or announced unless a branch actually raised the
					// tier.
					if (hasLevelChanged)
					{

						// The HUD message is started as a coroutine on GameManager, so it runs
						// over later frames and does not block this postfix.
						GameManager.Instance.StartCoroutine(RebirthUtilities.messageHUD(__entityPlayerLocal, 2f, "miseryPlayerLevel"));

						// The level is set directly on the progression value, with no XP cost and
						// no level-up event.
						ProgressionValueAscension.Level = level;

						// Both dirty flags are raised so the new tier counts as a change to the
						// player's progression and stats.
						__entityPlayerLocal.Progression.bProgressionStatsChanged = true;
						__entityPlayerLocal.bPlayerStatsChanged = true;
					}
				}
			}

			// This block mirrors the ascension one, using the Rebirth thresholds, the
			// ZalroDexRebirth progression and a different HUD message key.
			if (RebirthVariables.customRebirth)
			{
				if (___parent as EntityPlayerLocal != null)
				{
					var __entityPlayerLocal = ___parent as EntityPlayerLocal;

					// These thresholds follow the same band rule: tier n runs from constant n up
					// to, but not including, constant n+1, and tier 10 is open-ended.
					var varZalroDexRebirth01_Cst = RebirthVariables.localConstants["$varZalroDexRebirth01_Cst"];
					var varZalroDexRebirth02_Cst = RebirthVariables.localConstants["$varZalroDexRebirth02_Cst"];
					var varZalroDexRebirth03_Cst = RebirthVariables.localConstants["$varZalroDexRebirth03_Cst"];
					var varZalroDexRebirth04_Cst = RebirthVariables.localConstants["$varZalroDexRebirth04_Cst"];
					var varZalroDexRebirth05_Cst = RebirthVariables.localConstants["$varZalroDexRebirth05_Cst"];
					var varZalroDexRebirth06_Cst = RebirthVariables.localConstants["$varZalroDexRebirth06_Cst"];
					var varZalroDexRebirth07_Cst = RebirthVariables.localConstants["$varZalroDexRebirth07_Cst"];
					var varZalroDexRebirth08_Cst = RebirthVariables.localConstants["$varZalroDexRebirth08_Cst"];
					var varZalroDexRebirth09_Cst = RebirthVariables.localConstants["$varZalroDexRebirth09_Cst"];
					var varZalroDexRebirth10_Cst = RebirthVariables.localConstants["$varZalroDexRebirth10_Cst"];

					int playerLevel = __entityPlayerLocal.Progression.GetLevel();

					bool hasLevelChanged = false;
					int level = 0;

					var ProgressionValueRebirth = __entityPlayerLocal.Progression.GetProgressionValue("ZalroDexRebirth");

					if (ProgressionValueRebirth != null)
					{
						level = ProgressionValueRebirth.Level;
					}
					else
					{
						// Here the return only ends the postfix, since the ascension block has
						// already finished.
						return;
					}

					// For example, with Rebirth constant 01 at 10 and constant 02 at 20, a Level
					// of 12 gives tier 1, but only if the stored tier is 0.
					if ((__instance.Level >= varZalroDexRebirth01_Cst) && (__instance.Level < varZalroDexRebirth02_Cst))
					{
						if (level < 1)
						{
							level = 1;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth02_Cst) && __instance.Level < varZalroDexRebirth03_Cst)
					{
						if (level < 2)
						{
							level = 2;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth03_Cst) && __instance.Level < varZalroDexRebirth04_Cst)
					{
						if (level < 3)
						{
							level = 3;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth04_Cst) && __instance.Level < varZalroDexRebirth05_Cst)
					{
						if (level < 4)
						{
							level = 4;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth05_Cst) && __instance.Level < varZalroDexRebirth06_Cst)
					{
						if (level < 5)
						{
							level = 5;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth06_Cst) && __instance.Level < varZalroDexRebirth07_Cst)
					{
						if (level < 6)
						{
							level = 6;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth07_Cst) && __instance.Level < varZalroDexRebirth08_Cst)
					{
						if (level < 7)
						{
							level = 7;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth08_Cst) && __instance.Level < varZalroDexRebirth09_Cst)
					{
						if (level < 8)
						{
							level = 8;
							hasLevelChanged = true;
						}
					}
					else if ((__instance.Level >= varZalroDexRebirth09_Cst) && __instance.Level < varZalroDexRebirth10_Cst)
					{
						if (level < 9)
						{
							level = 9;
							hasLevelChanged = true;
						}
					}
					else if (__instance.Level >= varZalroDexRebirth10_Cst)
					{
						if (level < 10)
						{
							level = 10;
							hasLevelChanged = true;
						}
					}

					// Announcement, write and dirty flags happen only on an actual raise, as in
					// the ascension block.
					if (hasLevelChanged)
					{

						GameManager.Instance.StartCoroutine(RebirthUtilities.messageHUD(__entityPlayerLocal, 2f, "miseryRebirth"));

						ProgressionValueRebirth.Level = level;

						__entityPlayerLocal.Progression.bProgressionStatsChanged = true;
						__entityPlayerLocal.bPlayerStatsChanged = true;
					}
				}
			}
		}
	}
}
