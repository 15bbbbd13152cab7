/*
 * Replaces RewardLootItem.SetupReward entirely: the prefix always returns false, so the game's own
 * setup never runs and this code fills every reward field itself. When
 * RebirthUtilities.ScenarioSkip() holds, the reward item may first be swapped for a fresh
 * ItemValue of the same item class that carries bonus metadata. Armor pieces can get a perk bonus
 * and qualifying weapons can get an aura, and the owner's perkDaringAdventurer level raises the
 * odds of either. The display fields are then derived from whichever item value the reward holds
 * at that point: game stage, description, value text, icon and atlas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace Harmony.RewardLootItemPatches
{
	// Token: 0x020000A3 RID: 163
	[HarmonyPatch(typeof(RewardLootItem))]
	[HarmonyPatch("SetupReward")]
	public class SetupRewardPatch
	{
		// Token: 0x06000144 RID: 324
		public static bool Prefix(RewardLootItem __instance)
		{
			if (RebirthUtilities.ScenarioSkip())
			{
				// The name is lower-cased so the test below ignores casing. Only names that start
				// with "armor" and also contain helmet, outfit, gloves or boots take the
				// perk-bonus path, and every other item goes to the weapon-aura path.
				string text = __instance.Item.itemValue.ItemClass.Name.ToLower();
				if (text.StartsWith("armor") && (text.Contains("helmet") || text.Contains("outfit") || text.Contains("gloves") || text.Contains("boots")))
				{
					int difficultyTier = __instance.OwnerQuest.QuestClass.DifficultyTier;
					// The quest tier selects the perk table. Tier 2 offers eight perks at level 1,
					// and tier 3 adds nine more, with the first eight at 2 and the rest at 1. Tier
					// 4 uses 3 and 2, and any tier above 4 uses 4 and 2. Tier 1 or below leaves
					// the table empty, and the roll below also requires a tier above 1, so the
					// table is never indexed while empty.
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					if (difficultyTier > 1 && difficultyTier <= 2)
					{
						dictionary = new Dictionary<string, int>
						{
							{
								"perkMeleeDamage",
								1
							},
							{
								"perkSexualTrex",
								1
							},
							{
								"perkMiner69r",
								1
							},
							{
								"perkMotherLode",
								1
							},
							{
								"perkRuleOneCardio",
								1
							},
							{
								"perkParkour",
								1
							},
							{
								"perkDodge",
								1
							},
							{
								"perkPackMule",
								1
							}
						};
					}
					else if (difficultyTier > 2 && difficultyTier <= 3)
					{
						dictionary = new Dictionary<string, int>
						{
							{
								"perkMeleeDamage",
								2
							},
							{
								"perkSexualTrex",
								2
							},
							{
								"perkMiner69r",
								2
							},
							{
								"perkMotherLode",
								2
							},
							{
								"perkRuleOneCardio",
								2
							},
							{
								"perkParkour",
								2
							},
							{
								"perkDodge",
								2
							},
							{
								"perkPackMule",
								2
							},
							{
								"perkHealingFactor",
								1
							},
							{
								"perkSlowMetabolism",
								1
							},
							{
								"perkDeepCuts",
								1
							},
							{
								"perkLuckyLooter",
								1
							},
							{
								"perkPhysician",
								1
							},
							{
								"perkTreasureHunter",
								1
							},
							{
								"perkDaringAdventurer",
								1
							},
							{
								"perkBetterBarter",
								1
							},
							{
								"perkCharismaticNature",
								1
							}
						};
					}
					else if (difficultyTier > 3 && difficultyTier <= 4)
					{
						dictionary = new Dictionary<string, int>
						{
							{
								"perkMeleeDamage",
								3
							},
							{
								"perkSexualTrex",
								3
							},
							{
								"perkMiner69r",
								3
							},
							{
								"perkMotherLode",
								3
							},
							{
								"perkRuleOneCardio",
								3
							},
							{
								"perkParkour",
								3
							},
							{
								"perkDodge",
								3
							},
							{
								"perkPackMule",
								3
							},
							{
								"perkHealingFactor",
								2
							},
							{
								"perkSlowMetabolism",
								2
							},
							{
								"perkDeepCuts",
								2
							},
							{
								"perkLuckyLooter",
								2
							},
							{
								"perkPhysician",
								2
							},
							{
								"perkTreasureHunter",
								2
							},
							{
								"perkDaringAdventurer",
								2
							},
							{
								"perkBetterBarter",
								2
							},
							{
								"perkCharismaticNature",
								2
							}
						};
					}
					else if (difficultyTier > 4)
					{
						dictionary = new Dictionary<string, int>
						{
							{
								"perkMeleeDamage",
								4
							},
							{
								"perkSexualTrex",
								4
							},
							{
								"perkMiner69r",
								4
							},
							{
								"perkMotherLode",
								4
							},
							{
								"perkRuleOneCardio",
								4
							},
							{
								"perkParkour",
								4
							},
							{
								"perkDodge",
								4
							},
							{
								"perkPackMule",
								4
							},
							{
								"perkHealingFactor",
								2
							},
							{
								"perkSlowMetabolism",
								2
							},
							{
								"perkDeepCuts",
								2
							},
							{
								"perkLuckyLooter",
								2
							},
							{
								"perkPhysician",
								2
							},
							{
								"perkTreasureHunter",
								2
							},
							{
								"perkDaringAdventurer",
								2
							},
							{
								"perkBetterBarter",
								2
							},
							{
								"perkCharismaticNature",
								2
							}
						};
					}
					// The threshold starts at 60 and adds 5 per calculated perkDaringAdventurer
					// level when the quest has an owning player. For example, a calculated level
					// of 3 gives 75, so any roll up to 75 grants the bonus. With no owner player
					// the threshold stays at 60.
					int num = Audio.Manager.random.RandomRange(0, 101);
					EntityPlayer ownerPlayer = __instance.OwnerQuest.OwnerJournal.OwnerPlayer;
					float num2 = 60f;
					if (ownerPlayer != null)
					{
						ProgressionValue progressionValue = ownerPlayer.Progression.GetProgressionValue("perkDaringAdventurer");
						float calculatedLevel = RebirthUtilities.GetCalculatedLevel(ownerPlayer, progressionValue);
						num2 += calculatedLevel * 5f;
					}
					if (difficultyTier > 1 && (float)num <= num2)
					{
						System.Random random = new System.Random();
						// A perk is picked at a random position in the dictionary's enumeration.
						// Its key becomes the "bonus" metadata and its value becomes the "level".
						KeyValuePair<string, int> keyValuePair = Enumerable.ElementAt<KeyValuePair<string, int>>(dictionary, random.Next(dictionary.Count));
						// The replacement is a new value built from the class looked up by name.
						// It takes the place of the reward's item value only after its metadata is
						// set. Armor bonuses store "active" as 2 and an empty "type", while weapon
						// auras below store 1 and "aura".
						ItemValue itemValue = new ItemValue(ItemClass.GetItem(__instance.Item.itemValue.ItemClass.Name, false).type, false);
						itemValue.SetMetadata("bonus", keyValuePair.Key, TypedMetadataValue.TypeTag.String);
						itemValue.SetMetadata("type", "", TypedMetadataValue.TypeTag.String);
						itemValue.SetMetadata("level", keyValuePair.Value, TypedMetadataValue.TypeTag.Integer);
						itemValue.SetMetadata("active", 2, TypedMetadataValue.TypeTag.Integer);
						__instance.Item.itemValue = itemValue;
					}
				}
				else
				{
					// The weapon-aura path accepts ranged items that are not ammo, melee weapons
					// that are neither tools nor repair tools, and axes that are not repair tools.
					// Any other item keeps its item value.
					List<string> tagNames = __instance.Item.itemValue.ItemClass.ItemTags.GetTagNames();
					bool flag = RebirthUtilities.isMeleeWeapon(tagNames);
					bool flag2 = RebirthUtilities.hasTag(tagNames, "ranged");
					bool flag3 = RebirthUtilities.hasTag(tagNames, "tool");
					bool flag4 = RebirthUtilities.hasTag(tagNames, "axe");
					bool flag5 = RebirthUtilities.hasTag(tagNames, "repairTool");
					bool flag6 = RebirthUtilities.hasTag(tagNames, "ammo");
					if ((flag2 && !flag6) || (flag && !flag3 && !flag5) || (flag4 && !flag5))
					{
						int difficultyTier2 = __instance.OwnerQuest.QuestClass.DifficultyTier;
						int num3 = Audio.Manager.random.RandomRange(0, 101);
						EntityPlayer ownerPlayer2 = __instance.OwnerQuest.OwnerJournal.OwnerPlayer;
						// This is the same roll as the armor path, but from a base of 25 plus 5
						// per calculated perkDaringAdventurer level, and again only for quests
						// above tier 1. For example, level 2 gives a threshold of 35.
						float num4 = 25f;
						if (ownerPlayer2 != null)
						{
							ProgressionValue progressionValue2 = ownerPlayer2.Progression.GetProgressionValue("perkDaringAdventurer");
							float calculatedLevel2 = RebirthUtilities.GetCalculatedLevel(ownerPlayer2, progressionValue2);
							num4 += calculatedLevel2 * 5f;
						}
						if (difficultyTier2 > 1 && (float)num3 <= num4)
						{
							// The index is drawn over the count of RebirthVariables.weaponAura, so
							// that list needs at least one entry whenever this branch runs.
							string text2 = RebirthVariables.weaponAura[Audio.Manager.random.RandomRange(0, RebirthVariables.weaponAura.Count)];
							string text3 = "aura";
							// The aura level is a draw from RandomRange(tier, tier + 1) reduced by
							// one. For example, a draw of 3 on a tier-3 quest stores level 2.
							int num5 = Audio.Manager.random.RandomRange(difficultyTier2, difficultyTier2 + 1) - 1;
							ItemValue itemValue2 = new ItemValue(ItemClass.GetItem(__instance.Item.itemValue.ItemClass.Name, false).type, false);
							itemValue2.SetMetadata("bonus", text2, TypedMetadataValue.TypeTag.String);
							itemValue2.SetMetadata("type", text3, TypedMetadataValue.TypeTag.String);
							itemValue2.SetMetadata("level", num5, TypedMetadataValue.TypeTag.Integer);
							itemValue2.SetMetadata("active", 1, TypedMetadataValue.TypeTag.Integer);
							__instance.Item.itemValue = itemValue2;
						}
					}
				}
			}
			// From here on the code runs whether or not ScenarioSkip holds. It reads the possibly
			// replaced item value, so the description and icon match any swapped item.
			__instance.LootGameStage = Convert.ToInt32(__instance.Value);
			ItemClass itemClass = __instance.Item.itemValue.ItemClass;
			__instance.Description = itemClass.GetLocalizedItemName();
			__instance.ValueText = __instance.Value;
			// Only the item class's first group decides the icon, so Groups must have at least one
			// entry. A lower-cased group name that matches none of the cases below leaves Icon as
			// it was.
			string text4 = itemClass.Groups[0].ToLower();
			string text5 = text4;
			if (text5 != null)
			{
				// The length picks the candidates and the exact comparison confirms the match. For
				// example, "books" (5 characters) maps to the book symbol, and "special items"
				// (13) maps to the same symbol.
				switch (text5.Length)
				{
				case 4:
					if (text5 == "mods")
					{
						__instance.Icon = "ui_game_symbol_assemble";
					}
					break;
				case 5:
					if (text5 == "books")
					{
						__instance.Icon = "ui_game_symbol_book";
					}
					break;
				case 6:
					if (text5 == "basics")
					{
						__instance.Icon = "ui_game_symbol_shopping_cart";
					}
					break;
				case 7:
					if (text5 == "science")
					{
						__instance.Icon = "ui_game_symbol_science";
					}
					break;
				case 8:
					if (text5 == "building")
					{
						__instance.Icon = "ui_game_symbol_map_house";
					}
					else if (text5 == "clothing")
					{
						__instance.Icon = "ui_game_symbol_shirt";
					}
					break;
				case 9:
					if (text5 == "chemicals")
					{
						__instance.Icon = "ui_game_symbol_water";
					}
					else if (text5 == "resources")
					{
						__instance.Icon = "ui_game_symbol_resource";
					}
					break;
				case 11:
					if (text5 == "tools/traps")
					{
						__instance.Icon = "ui_game_symbol_tool";
					}
					break;
				case 12:
					if (text5 == "ammo/weapons")
					{
						__instance.Icon = "ui_game_symbol_knife";
					}
					else if (text5 == "food/cooking")
					{
						__instance.Icon = "ui_game_symbol_fork";
					}
					break;
				case 13:
					if (text5 == "special items")
					{
						__instance.Icon = "ui_game_symbol_book";
					}
					break;
				case 19:
					if (text5 == "decor/miscellaneous")
					{
						__instance.Icon = "ui_game_symbol_chair";
					}
					break;
				}
			}
			// The atlas is set in every case. Returning false stops Harmony from running the
			// original SetupReward after this prefix.
			__instance.IconAtlas = "ItemIconAtlas";
			return false;
		}
	}
}
