/*
 * Converts stored progress values into game progression levels for the local player, and provides
 * lookups over the shared RebirthVariables tables. ProcessAttribute reads a "PercUnit" variable
 * and treats it as a crafting category, a genetic trait, a class or an expertise. It then raises
 * the matching progression, crafting tiers and perks, grants rewards, shows tooltips and marks
 * stats as changed. ProcessGeneticsLBD and ProcessAchievement first update the stored counters and
 * then turn them into level changes; ProcessGeneticsLBD does this by calling ProcessAttribute
 * directly. All state lives in the static collections of RebirthVariables, so those tables must be
 * filled before any of these methods run. The remaining helpers cover equipment checks, item
 * granting, block tags, particle effects and building the horde night spawn groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public partial class RebirthUtilities {
    /// <summary>
    /// Only names ending in "PercUnit" do anything. The branch order sets the meaning: a
    /// crafting-category match (when ScenarioSkip is false) wins, then a genetics match, then a
    /// class or an expertise. forceUpdate lets a class re-apply its level, perks and rewards even
    /// when its level did not rise. Paths that raise a crafting level cast the entity directly to
    /// EntityPlayerLocal, so on those paths the entity must really be a local player.
    /// </summary>
    public static void ProcessAttribute(EntityAlive ___entityPlayerLocal, string cvar, bool forceUpdate = false) {
        if (GameUtils.IsWorldEditor() || GameUtils.IsPlaytesting()) { // Skip logic when using the World Editor or Playtesting
            return;
        }
        // level holds the truncated stored value. experienceGained collects whether any
        // progression changed, so the stats are flagged once at the end and not once per change.
        int level = 0;
        bool experienceGained = false;
        if (cvar.EndsWith("PercUnit")) {
            if (cvar != null && !ScenarioSkip() && HasOtherKey(cvar) == true) {
                // Stripping both markers leaves the bare category name, e.g.
                // "$varZalroDexXPercUnit" becomes "X". HasOtherKey matched only a substring, but
                // the loop below needs an exact key match, so a partial hit raises nothing.
                string varNoUnit = cvar.Replace("PercUnit", "").Replace("$varZalroDex", "");
                float varPercUnit = RebirthVariables.localVariables[cvar];          
                foreach (string cc in RebirthVariables.localOtherCrafting.Keys) {
                    if (cc == varNoUnit) {
                        List<categoryCrafting> categoryCrafting = RebirthVariables.localOtherCrafting[cc];       
                        foreach (categoryCrafting currentCategoryCrafting in categoryCrafting) {      
                            ProgressionValue craftingProgression = ___entityPlayerLocal.Progression.GetProgressionValue(currentCategoryCrafting.craftingPerk);
                            int initialCraftingLevel = craftingProgression.Level;
                            List<craftingLevels> cl = currentCategoryCrafting.levels;
                            foreach (craftingLevels currentCraftingLevel in cl) {
                                // Each crafting perk takes at most one step per call: the first
                                // entry whose categoryLevel the value reaches and whose
                                // craftingLevel is above the starting level is applied, then the
                                // scan stops. With entries (10→1) and (20→2), a value of 25 and a
                                // start of 0, the perk becomes 1. On the next call, the first
                                // entry fails (1 < 1 is false) and the second raises the perk to
                                // 2.
                                if (varPercUnit >= currentCraftingLevel.categoryLevel && initialCraftingLevel < currentCraftingLevel.craftingLevel) {
                                    craftingProgression.Level = currentCraftingLevel.craftingLevel;
                                    EntityPlayerLocal player = (EntityPlayerLocal)___entityPlayerLocal;
                                    player.PlayerUI.xui.CollectedItemList.AddCraftingSkillNotification(craftingProgression);
                                    // HandleCheckCrafting receives both the previous and the new
                                    // level, after the notification has been queued for the
                                    // updated progression.
                                    craftingProgression.ProgressionClass.HandleCheckCrafting(player, initialCraftingLevel, currentCraftingLevel.craftingLevel);
                                    experienceGained = true;
                                    break;
                                }
                            }
                        }
                    }
                }                   
            } else if (cvar != null && HasGeneticsKey(cvar) == true) {
                string varNoUnit = cvar.Replace("PercUnit", "").Replace("$varZalroDex", "");
                float varPercUnit = RebirthVariables.localVariables[cvar];  
                // Truncation drops the fraction, so 3.7 becomes level 3. The "Lvl" constant is
                // written whether or not the progression changes.
                level = (int)varPercUnit;
                // Every genetic trait drives the same progression here, attfortitude, whatever the
                // trait name is.
                ProgressionValue healthProgression = ___entityPlayerLocal.Progression.GetProgressionValue("attfortitude");
                int initialLevel = healthProgression.Level;
                RebirthVariables.localConstants[cvar.Replace("PercUnit", "Lvl")] = (float)level;
                // The level only ever goes up, and only while the starting level is below 10. The
                // cap tests the starting level, not the new one, so a stored 12 with a start of 9
                // sets 12.
                if (initialLevel < level && initialLevel < 10) {
                    healthProgression.Level = level;
                    experienceGained = true;
                    GameManager.ShowTooltip(___entityPlayerLocal as EntityPlayerLocal, "Your [3cf7fa]" + varNoUnit + "[-] is now [9eff3d]Level " + level.ToString() + "[-]", string.Empty, "ZalroDexPerkLevelUp");
                }              
                // Genetic crafting unlocks are skipped when ScenarioSkip is true, but the
                // attfortitude change above has already been applied.
                if (!ScenarioSkip()) {
                    foreach (string gg in RebirthVariables.localGeneticsCrafting.Keys) {
                        if (gg == varNoUnit) {
                            List<categoryCrafting> categoryCrafting = RebirthVariables.localGeneticsCrafting[gg];       
                            foreach (categoryCrafting currentCategoryCrafting in categoryCrafting) {      
                                ProgressionValue craftingProgression = ___entityPlayerLocal.Progression.GetProgressionValue(currentCategoryCrafting.craftingPerk);
                                int initialCraftingLevel = craftingProgression.Level;
                                List<craftingLevels> cl = currentCategoryCrafting.levels;
                                foreach (craftingLevels currentCraftingLevel in cl) {
                                    if (varPercUnit >= currentCraftingLevel.categoryLevel && initialCraftingLevel < currentCraftingLevel.craftingLevel) {
                                        craftingProgression.Level = currentCraftingLevel.craftingLevel;
                                        EntityPlayerLocal player = (EntityPlayerLocal)___entityPlayerLocal;
                                        player.PlayerUI.xui.CollectedItemList.AddCraftingSkillNotification(craftingProgression);
                                        craftingProgression.ProgressionClass.HandleCheckCrafting(player, initialCraftingLevel, currentCraftingLevel.craftingLevel);
                                        experienceGained = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            } else if (!ScenarioSkip()) {
                // A positive $ActiveClass_FR buff value only changes the tooltip wording further
                // down.
                float activeClass = ___entityPlayerLocal.Buffs.GetCustomVar("$ActiveClass_FR");
                bool isClass = false;
                string className = "";
                // The cap defaults to 10 and is replaced by the matched class's maximum.
                float progressionLevelCheck = 10f;         
                foreach (string cc in RebirthVariables.localClasses.Keys) {
                    // Substring match: the first class key, in the collection's enumeration order,
                    // that appears anywhere in the name decides the class.
                    if (cvar.Contains(cc) == true) {
                        isClass = true;
                        className = cc;
                        progressionLevelCheck = GetClassProgressionMax(cc);
                        break;
                    }
                }
                if (isClass == true) {
                    level = (int)RebirthVariables.localVariables[cvar];
                    ProgressionValue classProgression = ___entityPlayerLocal.Progression.GetProgressionValue("zalrodexatt" + className.ToLower());
                    int initialClassLevel = classProgression.Level;
                    // This runs even when the class level does not rise. The linked expertise is
                    // set to the class level from before this call, not the new one, so it trails
                    // a fresh level-up by one call.
                    foreach (string cc in RebirthVariables.localExpertiseLevelWithClass.Keys) {
                        if (cc == className) {
                            ProgressionValue expertiseProgression = ___entityPlayerLocal.Progression.GetProgressionValue("ZalroDexPerk" + RebirthVariables.localExpertiseLevelWithClass[cc]);
                            expertiseProgression.Level = initialClassLevel;
                            if (IsClassActive(10) == true) {
                                // The rage buff tier moves from one below the old class level to
                                // the old level itself, e.g. at level 3 the Tier2 buff is removed
                                // and Tier3 is added.
                                ___entityPlayerLocal.Buffs.RemoveBuff("ZalroDexBeserkerRageTier" + (initialClassLevel - 1).ToString());
                                ___entityPlayerLocal.Buffs.AddBuff("ZalroDexBeserkerRageTier" + initialClassLevel.ToString());
                            }
                            foreach (string cc1 in RebirthVariables.localExpertiseTier.Keys) {
                                if (cc1 == RebirthVariables.localExpertiseLevelWithClass[cc]) {
                                    // The class's PercUnit value is copied to a constant keyed by
                                    // the expertise tier number and to the expertise's own
                                    // variable, so expertise progress follows the class.
                                    RebirthVariables.localConstants["$varZalroDexPerk" + RebirthVariables.localExpertiseTier[cc1].ToString() + "PercUnit"] = RebirthVariables.localVariables["$varZalroDex" + className + "PercUnit"];
                                    RebirthVariables.localVariables["$varZalroDex" + cc1 + "PercUnit"] = RebirthVariables.localVariables["$varZalroDex" + className + "PercUnit"];
                                    break;
                                }
                            }
                            experienceGained = true;
                        }
                    }
                    // The "Lvl" constant is updated before the level check, so it reflects the
                    // stored value even when the progression is capped.
                    RebirthVariables.localConstants[cvar.Replace("PercUnit", "Lvl")] = (float)level;
                    // The class progresses when its starting level is below both the new level and
                    // the class maximum, or always when forceUpdate is set.
                    if ((initialClassLevel < level && initialClassLevel < progressionLevelCheck) | forceUpdate == true) {
                        classProgression.Level = level;                  
                        foreach (string cc in RebirthVariables.localClassPerk.Keys) {
                            if (cc == className) {
                                List<classPerk> perks = RebirthVariables.localClassPerk[cc];
                                // Perks follow the same one-step rule as crafting. With entries
                                // (2→1) and (5→2), class level 6 and perk level 0, the first entry
                                // sets 1 and the scan stops, and a later call reaches 2.
                                foreach (classPerk perk in perks) {        
                                    List<perkLevels> perkLevels = perk.levels;
                                    ProgressionValue perkProgression = ___entityPlayerLocal.Progression.GetProgressionValue(perk.perk);
                                    int perkLevel = perkProgression.Level;                              
                                    foreach (perkLevels perkLevel1 in perkLevels) {
                                        if (perkLevel1.classLevel <= level) {  
                                            if (perkLevel < perkLevel1.perkLevel) {     
                                                ProgressionValue perkProgression2 = ___entityPlayerLocal.Progression.GetProgressionValue(perk.perk);
                                                perkProgression2.Level = perkLevel1.perkLevel;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }     
                        experienceGained = true;
                        // UpdateActiveClasses runs as a coroutine on the game manager, so it
                        // finishes after this method has returned.
                        GameManager.Instance.StartCoroutine(UpdateActiveClasses(___entityPlayerLocal));
                        if (activeClass > 0) {
                            GameManager.ShowTooltip(___entityPlayerLocal as EntityPlayerLocal, "You are now a [9eff3d]Level " + level.ToString() + "[-] [3cf7fa]" + className + "[-]", string.Empty, "ZalroDexPerkLevelUp");
                        } else {
                            GameManager.ShowTooltip(___entityPlayerLocal as EntityPlayerLocal, "The [3cf7fa]" + className + "[-] class has increased to [9eff3d]Level " + level.ToString() + "[-]", string.Empty, "ZalroDexPerkLevelUp");
                        }
                        foreach (string cc in RebirthVariables.localClassRewards.Keys) {
                            if (cc == className) {
                                List<classRewards> rewards = RebirthVariables.localClassRewards[cc];
                                foreach (classRewards reward in rewards) {
                                    // Only the reward entries whose classLevel equals the new
                                    // level are granted. A jump from 2 to 4 grants the level-4
                                    // entries and not the level-3 ones.
                                    if (reward.classLevel == level) {
                                        // The rewards for the exact new level are given.
                                        foreach (classReward reward1 in reward.rewards) {
                                            AddItem(___entityPlayerLocal, reward1.itemName, reward1.numItems, reward1.numQuality, reward1.numLocation);
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else {
                    bool isExpertise = false;
                    string expertiseName = "";
                    // The cap is reset to 10 here and replaced by the expertise's value from
                    // localExpertise when a key is found in the name.
                    progressionLevelCheck = 10f;
                    foreach (string cc in RebirthVariables.localExpertise.Keys) {
                        if (cvar.Contains(cc) == true) {
                            isExpertise = true;
                            expertiseName = cc;
                            progressionLevelCheck = RebirthVariables.localExpertise[cc];
                            break;
                        }
                    }
                    if (isExpertise == true) {
                        float varPercUnit = RebirthVariables.localVariables[cvar];
                        level = (int)varPercUnit;
                        ProgressionValue expertiseProgression = ___entityPlayerLocal.Progression.GetProgressionValue("ZalroDexPerk" + expertiseName);             
                        int initialExpertiseLevel = expertiseProgression.Level;
                        RebirthVariables.localConstants[cvar.Replace("PercUnit", "Lvl")] = (float)level;
                        // The same cap rule applies as for genetics: a starting level below the
                        // cap lets the full new level through, even if that level lies above the
                        // cap.
                        if (initialExpertiseLevel < level && initialExpertiseLevel < progressionLevelCheck) {
                            expertiseProgression.Level = level;
                            experienceGained = true;
                            if (activeClass > 0) {
                                // The display name comes from the localization key "ZalroDexPerk"
                                // + name + "Name"; only the leading word of the sentence differs
                                // between the two branches.
                                GameManager.ShowTooltip(___entityPlayerLocal as EntityPlayerLocal, "Your [3cf7fa]" + Localization.Get("ZalroDexPerk" + expertiseName + "Name") + "[-] expertise is now [9eff3d]Level " + level.ToString() + "[-]", string.Empty, "ZalroDexPerkLevelUp");
                            } else {
                                GameManager.ShowTooltip(___entityPlayerLocal as EntityPlayerLocal, "The [3cf7fa]" + Localization.Get("ZalroDexPerk" + expertiseName + "Name") + "[-] expertise is now [9eff3d]Level " + level.ToString() + "[-]", string.Empty, "ZalroDexPerkLevelUp");
                            }
                        }
                        // Expertise crafting unlocks are checked on every call, whether or not the
                        // expertise level itself rose.
                        foreach (string cc in RebirthVariables.localExpertiseCrafting.Keys) {
                            if (cc == expertiseName) {
                                List<categoryCrafting> categoryCrafting = RebirthVariables.localExpertiseCrafting[cc];       
                                foreach (categoryCrafting currentCategoryCrafting in categoryCrafting) {      
                                    ProgressionValue craftingProgression = ___entityPlayerLocal.Progression.GetProgressionValue(currentCategoryCrafting.craftingPerk);
                                    int initialCraftingLevel = craftingProgression.Level;
                                    List<craftingLevels> cl = currentCategoryCrafting.levels;
                                    foreach (craftingLevels currentCraftingLevel in cl) {
                                        // One step per crafting perk per call, the same as the
                                        // other crafting loops.
                                        if (varPercUnit >= currentCraftingLevel.categoryLevel) {
                                            if (initialCraftingLevel < currentCraftingLevel.craftingLevel) {
                                                craftingProgression.Level = currentCraftingLevel.craftingLevel;
                                                EntityPlayerLocal player = (EntityPlayerLocal)___entityPlayerLocal;
                                                player.PlayerUI.xui.CollectedItemList.AddCraftingSkillNotification(craftingProgression);
                                                craftingProgression.ProgressionClass.HandleCheckCrafting(player, initialCraftingLevel, currentCraftingLevel.craftingLevel);
                                                experienceGained = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }              
            // Both dirty flags are set only when some progression changed in one of the branches.
            if (experienceGained == true) {
                ___entityPlayerLocal.Progression.bProgressionStatsChanged = true;
                ___entityPlayerLocal.bPlayerStatsChanged = true;
            }
        }
    }
    /// <summary>
    /// Matches an equipped item by name, ignoring case. It returns false for a null entity, null
    /// equipment or an empty equipment list.
    /// </summary>
    public static bool HasEquippedItem(EntityAlive entity, string item) {
        if (entity == null || entity.equipment == null) return false;
        ItemValue[] equippedItems = entity.equipment.GetItems();
        if (equippedItems == null || equippedItems.Length == 0) return false;
        ItemValue itemValue = equippedItems.Where(iVal => iVal != null && iVal.ItemClass != null && iVal.ItemClass.GetItemName().ToLower().Equals(item.ToLower())).FirstOrDefault();
        if (itemValue == null) return false;
        return true;
    }
    /// <summary>
    /// Finds any equipped item carrying a modification whose ItemClass.Name equals mod, ignoring
    /// case. The entity and its equipment must not be null here.
    /// </summary>
    public static bool HasMod(EntityAlive entity, string mod) {
        ItemValue[] equippedItems = entity.equipment.GetItems();
        ItemValue itemValue = equippedItems.Where(iVal => iVal != null && iVal.Modifications != null && iVal.Modifications.Length > 0 && iVal.Modifications.Any(m => m != null && m.ItemClass != null && m.ItemClass.Name.ToLower().Equals(mod.ToLower()))).FirstOrDefault();
        if (itemValue == null) return false;
        return true;
    }
    /// <summary>
    /// Adds XP to a genetic trait's stored value based on the player's level band, scales it by the
    /// global percent setting and forcedMultiplier, caps it at the trait's maximum, and then
    /// re-runs ProcessAttribute so levels and unlocks follow.
    /// </summary>
    public static void ProcessGeneticsLBD(EntityAlive entity, string geneticTrait, string lbdCategory, float forcedMultiplier = 1.0f) {
        // The setting is a percent string, so "150" gives 1.5. float.Parse throws if it is not a
        // number.
        float multiplierNudge = float.Parse(RebirthVariables.customGeneticsXPMultiplier)/100f;
        int geneticProgression = RebirthVariables.localGenetics[geneticTrait];
        float varPercUnit = RebirthVariables.localVariables["$varZalroDex" + geneticTrait + "PercUnit"];
        float varNewUnit = varPercUnit;
        int entityLevel = entity.Progression.GetLevel();
        float boostXP = 0;
        // Five player-level bands are checked in turn, and a later matching band overwrites
        // boostXP. Band 0 is 0..Tier1. Middle bands are above Tier j and up to Tier j+1. The
        // last band is above Tier3 and uses category Tier4. A level exactly equal to an inner
        // boundary falls in the lower band.
        for (int i = 5, j = 0; j < i; j++) {
            if (j == 0) {
                if (entityLevel >= 0 && entityLevel <= RebirthVariables.localConstants["$varZalroDexPlayerLevelTier" + (j + 1).ToString() + "_Cst"]) {
                    boostXP = RebirthVariables.localConstants["$varZalroDex" + lbdCategory + "Tier" + (j + 1).ToString()];
                }
            } else if (j == i - 1) {
                // The last band reuses Tier3 as its lower bound, so it overlaps band 3 and adds
                // every level above Tier4. Both bands read category Tier4, so the overwrite gives
                // the same value. Example with Tier1..Tier3 of 10, 20 and 30: player level 25
                // falls in band 2 and reads category Tier3.
                if (entityLevel > RebirthVariables.localConstants["$varZalroDexPlayerLevelTier" + (j - 1).ToString() + "_Cst"]) {
                    boostXP = RebirthVariables.localConstants["$varZalroDex" + lbdCategory + "Tier" + (j).ToString()];
                }
            } else {
                if (entityLevel > RebirthVariables.localConstants["$varZalroDexPlayerLevelTier" + (j).ToString() + "_Cst"] && entityLevel <= RebirthVariables.localConstants["$varZalroDexPlayerLevelTier" + (j + 1).ToString() + "_Cst"]) {
                    boostXP = RebirthVariables.localConstants["$varZalroDex" + lbdCategory + "Tier" + (j + 1).ToString()];
                }
            }
        }
        // Example: stored 40, boostXP 5, setting "200" (2.0) and forcedMultiplier 1 give 40 + 10 =
        // 50.
        varNewUnit = varNewUnit + (boostXP * multiplierNudge) * forcedMultiplier;
        // The cap compares the truncated value. With a maximum of 50, a value of 50.9 stays at
        // 50.9 because (int) gives 50, while 51.2 is set back to 50.
        if ((int)varNewUnit > geneticProgression) {
            varNewUnit = geneticProgression;
        }
        RebirthVariables.localVariables["$varZalroDex" + geneticTrait + "PercUnit"] = varNewUnit;
        ProcessAttribute(entity, "$varZalroDex" + geneticTrait + "PercUnit", false);
    }
    /// <summary>
    /// Moves an achievement counter up one step, to at most its top threshold. When the counter
    /// equals a threshold exactly, the progression level is set, the notification is shown on an
    /// increase, and the derived constants are refreshed.
    /// </summary>
    public static void ProcessAchievement(EntityAlive entity, string tag, string notification) {
        int maxAchievementLevel = 0;
        // The highest level comes from constant keys that start with tag and lack "Perc", e.g. tag
        // + "Lvl3_Cst" reduces to "3". Keys written by UpdateAchievementData as tag + j + "_Cst"
        // also reduce to j. Any other matching key must reduce to an integer, or int.Parse throws.
        foreach (string cc in RebirthVariables.localConstants.Keys) {
            if (cc.StartsWith(tag) == true && cc.Contains("Perc") == false) {
                int tempLevel = int.Parse(cc.Replace(tag, "").Replace("Lvl", "").Replace("_Cst", ""));
                if (tempLevel > maxAchievementLevel) {
                    maxAchievementLevel = tempLevel;
                }
            }
        }

        float outVar = RebirthVariables.localVariables[tag];
        float maxOutVar = RebirthVariables.localConstants[tag + "Lvl" + maxAchievementLevel.ToString() + "_Cst"];
        if (outVar > maxOutVar) {
            outVar = maxOutVar;
        }
        if (outVar <= maxOutVar) {
            // The counter does not move once it sits at the top threshold, so each later call
            // matches the top level again without raising it.
            if (outVar < maxOutVar) {
                outVar += 1;
            }
            RebirthVariables.localVariables[tag] = outVar;
            bool outValReachedMax = false;
            int outValReachedMaxLvl = 0;

            // Exact float equality is used, and the last matching level wins. For example, a
            // counter going from 9 to 10 matches a threshold of 10.
            for (int j = 1; j <= maxAchievementLevel; j++) {
                if (outVar == RebirthVariables.localConstants[tag + "Lvl" + j.ToString() + "_Cst"]) {
                    outValReachedMax = true;
                    outValReachedMaxLvl = j;
                }
            }

            bool levelIncrease = false;
            if (outValReachedMax == true) {
                // The progression name is the tag with "Exp" and "$var" removed.
                string achievementClass = tag.Replace("Exp", "").Replace("$var", "");
                ProgressionValue achievementProgression = entity.Progression.GetProgressionValue(achievementClass);
                levelIncrease = achievementProgression.Level < outValReachedMaxLvl;
                // The level is assigned whenever a threshold is hit. levelIncrease records whether
                // it was below, and only then do the tooltip and the data update run.
                achievementProgression.Level = outValReachedMaxLvl;
                // "{0}" in the notification text is replaced by the reached level, and an empty
                // notification shows nothing.
                if (levelIncrease == true && notification.Length > 0) {
                    GameManager.ShowTooltip(entity as EntityPlayerLocal, notification.Replace("{0}", outValReachedMaxLvl.ToString()), string.Empty, "ZalroDexPerkLevelUp");
                }
            }
            if (levelIncrease == true) {
                UpdateAchievementData(tag, maxAchievementLevel);
            }
            // RefreshConstants runs on every call that reaches this point, including when no level
            // changed.
            RebirthVariables.RefreshConstants(entity as EntityPlayerLocal);
        }
    }
    /// <summary>
    /// For each level j, stores the counter clamped to threshold j under tag + j + "_Cst", and its
    /// percent under tag + "Perc" + j + "_Cst". Example: a counter of 15 gives 10 and 100 for a
    /// threshold of 10, and 15 and 75 for a threshold of 20.
    /// </summary>
    public static void UpdateAchievementData(string tag, int maxLevel) {
        for (int j = 1; j <= maxLevel; j++) { 
            float outVar = RebirthVariables.localVariables[tag];
            float maxOutVar = RebirthVariables.localConstants[tag + "Lvl" + j.ToString() + "_Cst"];
            if (outVar > maxOutVar) {
                RebirthVariables.localConstants[tag + j.ToString() + "_Cst"] = maxOutVar;
                RebirthVariables.localConstants[tag + "Perc" + j.ToString() + "_Cst"] = 100f;
            } else {
                RebirthVariables.localConstants[tag + j.ToString() + "_Cst"] = outVar;
                RebirthVariables.localConstants[tag + "Perc" + j.ToString() + "_Cst"] = (outVar/maxOutVar)*100f;
            }
        }
    }
    /// <summary>
    /// Grants an item to the player. Items with quality are given one at a time whatever numItems
    /// says. numLocation 1 tries the inventory first and then the bag, and any other value uses the
    /// bag only. A stack that finds no room is dropped at the player's position.
    /// </summary>
    public static void AddItem(EntityAlive player, string itemName, int numItems, int numQuality = 1, int numLocation = 0) {
        ItemValue item1 = ItemClass.GetItem(itemName);
        ItemValue item2 = new ItemValue(ItemClass.GetItem(itemName).type, true);
        int itemsAdded = numItems;
        if (item2.HasQuality == true) {
            itemsAdded = 1;
        }
        ItemStack itemStack = new ItemStack(item2, itemsAdded);
        // A zero or negative numQuality keeps the quality the new ItemValue was created with.
        if (numQuality > 0) {
            itemStack.itemValue.Quality = (ushort)numQuality;
        }
        if (numLocation == 1) { // both
            if (!player.inventory.AddItem(itemStack)) {
                if (!player.bag.AddItem(itemStack)) {
                    // The drop uses a newly built stack with the original count, not the stack
                    // passed to AddItem.
                    player.world.gameManager.ItemDropServer(new ItemStack(item2, itemsAdded), player.GetPosition(), Vector3.zero);
                }
            }
        } else { // bag
            if (!player.bag.AddItem(itemStack)) {
                player.world.gameManager.ItemDropServer(new ItemStack(item2, itemsAdded), player.GetPosition(), Vector3.zero);
            }
        }
    }
    /// <summary>
    /// Returns true when any of the block's filter tags equals tag, ignoring case, and false when
    /// the block has no filter tags.
    /// </summary>
    public static bool HasFilterTag(Block _block, string tag) {
        bool hasTag = false;         
        if (_block.FilterTags != null) {
            for (int i = 0; i < _block.FilterTags.Length; i++) {
                if (_block.FilterTags[i].ToLower() == tag.ToLower()) {
                    hasTag = true;
                    break;
                }
            }
        }

        return hasTag;
    }
    /// <summary>
    /// Substring match, so any variable containing a crafting category name counts. The full
    /// "$varZalroDex...PercUnit" name is passed in directly.
    /// </summary>
    public static bool HasOtherKey(string variable) {
        bool hasKey = false;
        foreach (string cc in RebirthVariables.localOtherCrafting.Keys) {
            if (variable.Contains(cc) == true) {
                hasKey = true;
                break;
            }
        }
        return hasKey;
    }
    /// <summary>
    /// The same substring test as HasOtherKey, over the genetic trait names. ProcessAttribute
    /// consults it only after the crafting check.
    /// </summary>
    public static bool HasGeneticsKey(string variable) {
        bool hasKey = false;
        foreach (string cc in RebirthVariables.localGenetics.Keys) {
            if (variable.Contains(cc) == true) {
                hasKey = true;
                break;
            }
        }
        return hasKey;
    }
    /// <summary>
    /// The first class whose ID equals classID by float equality wins, and "none" is returned when
    /// no class matches.
    /// </summary>
    public static string GetClassNameFromID(float classID) {
        string className = "none";
        foreach (string cc in RebirthVariables.localClasses.Keys) {
            if (RebirthVariables.localClasses[cc] == classID) {
                className = cc;
                break;
            }
        }
        return className;
    }
    /// <summary>
    /// Matches names ignoring case, and returns 0 when no class matches.
    /// </summary>
    public static float GetIDFromClassName(string className) {
        float classID = 0;
        foreach (string cc in RebirthVariables.localClasses.Keys) {
            if (cc.ToLower() == className.ToLower()) {
                classID = RebirthVariables.localClasses[cc];
                break;
            }
        }
        return classID;
    }
    /// <summary>
    /// The ID is first mapped to a class name and then looked up as in the string overload. When no
    /// entry is found, the result stays at the default of 10.
    /// </summary>
    public static int GetClassProgressionMax(float classID) {
        int progressionMax = 10;
        string className = "";
        foreach (string cc in RebirthVariables.localClasses.Keys) {
            if (RebirthVariables.localClasses[cc] == classID) {
                className = cc;
                break;
            }
        }
        foreach (string cc in RebirthVariables.localClassProgressionMax.Keys) {
            if (cc == className) {
                progressionMax = RebirthVariables.localClassProgressionMax[cc];
                break;
            }
        }
        return progressionMax;
    }
    /// <summary>
    /// Exact, case-sensitive match on the class name, with 10 as the default.
    /// </summary>
    public static int GetClassProgressionMax(string className) {
        int progressionMax = 10;
        foreach (string cc in RebirthVariables.localClassProgressionMax.Keys) {
            if (cc == className) {
                progressionMax = RebirthVariables.localClassProgressionMax[cc];
                break;
            }
        }
        return progressionMax;
    }
    /// <summary>
    /// Exact, case-sensitive match on the expertise key, with 10 as the default.
    /// </summary>
    public static int GetExpertiseProgressionMax(string weapon) {
        int progressionMax = 10;
        foreach (string cc in RebirthVariables.localExpertise.Keys) {
            if (weapon == cc) {
                progressionMax = RebirthVariables.localExpertise[cc];
                break;
            }
        }
        return progressionMax;
    }
    /// <summary>
    /// Does nothing on a dedicated server. A null or empty name falls back to the built-in path
    /// effect, and the asset is loaded on demand. The effect spawns one unit above the block and
    /// uses the block shape's rotation.
    /// </summary>
    public static void addParticles(string strParticleName, Vector3i position) {
        if (GameManager.IsDedicatedServer)
            return;
        if (strParticleName == null || strParticleName == "")
            strParticleName = "#@modfolder(0-SCore):Resources/PathSmoke.unity3d?P_PathSmoke_X";
        if (!ParticleEffect.IsAvailable(strParticleName))
            ParticleEffect.LoadAsset(strParticleName);
        BlockValue block = GameManager.Instance.World.GetBlock(position);
        GameManager.Instance.World.GetGameManager().SpawnBlockParticleEffect(position, new ParticleEffect(strParticleName, position.ToVector3() + Vector3.up, block.Block.shape.GetRotation(block), 1f, Color.white));
    }
    /// <summary>
    /// Snaps x and z to the block centre and floors y. For example, (3.7, 2.4, -1.2) becomes (3.5,
    /// 2, -1.5).
    /// </summary>
    public static Vector3 CenterPosition(Vector3 position) {
        Vector3 v3pos = position;
        v3pos.x = 0.5f + Utils.Fastfloor(position.x);
        v3pos.z = 0.5f + Utils.Fastfloor(position.z);
        v3pos.y = Utils.Fastfloor(position.y);
        return v3pos;
    }
    /// <summary>
    /// "NoParticle" suppresses the effect entirely. Any existing effect at the block is removed
    /// first, so one block holds at most one effect from here. The asset is loaded even on a
    /// dedicated server before the server returns.
    /// </summary>
    public static void addParticlesCentered(string strParticleName, Vector3i position) {
        if (string.IsNullOrEmpty(strParticleName))
            strParticleName = "#@modfolder:Resources/PathSmoke.unity3d?P_PathSmoke_X";
        if (strParticleName == "NoParticle")
            { }
        else {
            if (!ParticleEffect.IsAvailable(strParticleName))
                ParticleEffect.LoadAsset(strParticleName);
            if (GameManager.Instance.HasBlockParticleEffect(position))
                removeParticles(position);
            if (GameManager.IsDedicatedServer)
                return;
            Vector3 pos = CenterPosition((Vector3)position);
            BlockValue block = GameManager.Instance.World.GetBlock(position);
            Quaternion rotation = Quaternion.identity;
            // Unlike addParticles, the effect is centred on the block with no rotation.
            ParticleEffect _effect = new ParticleEffect(strParticleName, pos, rotation, 1f, Color.white);
            GameManager.Instance.SpawnBlockParticleEffect(position, _effect);
        }
    }
    /// <summary>
    /// Does nothing on a dedicated server, matching the spawn methods.
    /// </summary>
    public static void removeParticles(Vector3i position) {
        if (GameManager.IsDedicatedServer)
            return;
        GameManager.Instance.World.GetGameManager().RemoveBlockParticleEffect(position);
    }
    /// <summary>
    /// Removes both the particle and the part registered under the same name, and ignores a null
    /// entity.
    /// </summary>
    public static void RemoveParticle(EntityAlive entityAlive, string particleName) {
        if (entityAlive == null) {
            return;
        }
        entityAlive.RemoveParticle(particleName);
        entityAlive.RemovePart(particleName);
    }
    /// <summary>
    /// Walks every entity class and applies the tornado, demolition and kamikaze settings and the
    /// name and tag filters. Each survivor is appended to HNPGroups with its horde night chance,
    /// gamestage range and special-spawn value. Entries are appended, so HNPGroups grows with each
    /// call. An exception for a class, such as a non-numeric property, skips only that class.
    /// </summary>
    public static void BuildHNPGroups() {
        string tornadosSetting = RebirthVariables.customTornados;
        string demoSetting = RebirthVariables.customDemos;
        string kamikazeSetting = RebirthVariables.customKamikaze;
        foreach (KeyValuePair<int, EntityClass> enumerateClass in EntityClass.list.Dict) {
            try {
                string entityClass = enumerateClass.Value.classname.ToString();
                // Tornado classes are kept only when the setting is "always" or "hordenightonly".
                if (tornadosSetting != "always" && tornadosSetting != "hordenightonly" && enumerateClass.Value.entityClassName.ToLower() == "zalrodexwindtornado") {
                    continue;
                }
                if ((demoSetting == "nothordenight" || demoSetting == "never") && enumerateClass.Value.entityClassName.ToLower() == "zombiedemolition") {
                    continue;
                }
                // Kamikaze classes are matched by substring, so any class name containing the
                // marker is affected.
                if ((kamikazeSetting == "never" || kamikazeSetting == "nothordenight" || kamikazeSetting == "nothordenightpoi") && enumerateClass.Value.entityClassName.ToLower().Contains("zalrodexkamikaze")) {
                    continue;
                }
                if (entityClass.ToLower().Contains("entityzombie") || entityClass.ToLower().Contains("entitywraith")) { //To optimize we only try for zombies/wraiths and assume that others were intentionally skipped
                    //HNP assigns the hordenight chance to entities based on the classname when the game loads.  If you create a zombie using the .xml, 
                    //make sure it's class name starts with EntityZombie or else you won't have a chance to spawn on HNP night
                    string entityClassname = enumerateClass.Value.entityClassName;

                    // Names containing any of these words are excluded, ignoring case.
                    if (!entityClassname.ToLower().Contains("event") && !entityClassname.ToLower().Contains("boss") && !entityClassname.ToLower().Contains("quest") && !entityClassname.ToLower().Contains("start") && !entityClassname.ToLower().Contains("loot")) {
                        // Classes without a Tags property are skipped entirely.
                        if (enumerateClass.Value.Properties.Values.ContainsKey("Tags")) {
                            // Tag words are matched as case-sensitive substrings of the raw Tags
                            // string.
                            if (!enumerateClass.Value.Properties.Values["Tags"].Contains("template") && !enumerateClass.Value.Properties.Values["Tags"].Contains("event") && !enumerateClass.Value.Properties.Values["Tags"].Contains("skip")) {
                                int entityHNPChance = 10;      //base value for HNP 
                                int entityGamestageStart = 0;  //min gamestage required for appearance
                                int entityGamestageEnd = 0;    //max gamestage before never spawned
                                int entitySpecialSpawn = 0;
                                if (enumerateClass.Value.Properties.Values.ContainsKey("HordeNightChance")) {
                                    // The tornado percent setting scales the chance of every class
                                    // that defines HordeNightChance, and the result is truncated.
                                    // HordeNightChance 30 with a setting of "50" gives 15. Classes
                                    // without the property keep the unscaled base of 10.
                                    float multiplierNudge = float.Parse(RebirthVariables.customTornadosMultiplier)/100f;
                                    entityHNPChance = (int)(int.Parse(enumerateClass.Value.Properties.Values["HordeNightChance"]) * multiplierNudge);
                                }
                                if (enumerateClass.Value.Properties.Values.ContainsKey("GamestageStart")) {
                                    entityGamestageStart = int.Parse(enumerateClass.Value.Properties.Values["GamestageStart"]);
                                }
                                if (enumerateClass.Value.Properties.Values.ContainsKey("SpecialSpawn")) {
                                    entitySpecialSpawn = int.Parse(enumerateClass.Value.Properties.Values["SpecialSpawn"]);
                                }
                                if (enumerateClass.Value.Properties.Values.ContainsKey("GamestageEnd")) {
                                    entityGamestageEnd = int.Parse(enumerateClass.Value.Properties.Values["GamestageEnd"]);
                                }
                                HNPGroupRebirth hNPGroupRebirth = new HNPGroupRebirth {
                                    entityId = enumerateClass.Key,
                                    hordeNightChance = entityHNPChance,
                                    gamestageStart = entityGamestageStart,
                                    gamestageEnd = entityGamestageEnd,
                                    entitySpecial = entitySpecialSpawn
                                };
                                HNPGroups.Add(hNPGroupRebirth);
                            }
                        }
                    }
                }
            } catch (Exception) {
            }
        }
    }
}
