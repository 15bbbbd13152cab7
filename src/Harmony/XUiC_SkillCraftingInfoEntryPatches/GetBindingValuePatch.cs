/*
 * Prefix that handles two bindings of the crafting-info entry, "notcomplete" and "nextpoints", and
 * returns false with __result set so the original is skipped; every other binding returns true and
 * runs the original. For "nextpoints" it searches the other, genetics and expertise crafting
 * tables in that order for the first category whose craftingPerk matches the owning progression's
 * name, ignoring case. It turns that category's PercUnit variable into a percentage using values
 * from RebirthUtilities helpers. Green-tagged text shows progress between tiers and yellow-tagged
 * text progress before the first one. If no branch produces a value, the binding falls back to
 * "level/nextPoints".
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
namespace Harmony.XUiC_SkillCraftingInfoEntryPatches
{

    [HarmonyPatch(typeof(XUiC_SkillCraftingInfoEntry))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        /// <summary>
        /// Harmony injects the entry's private colour strings, formatters, selection flag and
        /// display data through the triple-underscore parameters; only ___data is read here.
        /// </summary>
        public static bool Prefix(
            XUiC_SkillCraftingInfoEntry __instance,
            ref bool __result,
            ref string _value,
            string _bindingName,
            string ___color_lbl_available,
            string ___color_bg_locked,
            string ___color_lbl_locked,
            ProgressionClass.DisplayData ___data,
            CachedStringFormatterXuiRgbaColor ___durabilitycolorFormatter,
            CachedStringFormatterXuiRgbaColor ___nextdurabilitycolorFormatter,
            bool ___isSelected)
        {
            // ___data is null for an empty entry, and every read of it below sits behind this
            // flag.
            bool bIsValid = ___data != null;
            EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
            if (_bindingName == "notcomplete")
            {
                // A valid entry yields "True" or "False" from bool.ToString(); an invalid one
                // yields the lowercase "false".
                _value = (bIsValid ? (!___data.IsComplete(entityPlayer.Progression.GetProgressionValue(___data.Owner.Name).Level)).ToString() : "false");

                __result = true;
                return false;

            }
            else if (_bindingName == "nextpoints")
            {
                if (bIsValid)
                {
                    // nextPoint is whatever GetNextPoints reports for the player's current level
                    // in this progression; the branches below compare it with the category's
                    // crafting levels.
                    int level = entityPlayer.Progression.GetProgressionValue(___data.Owner.Name).Level;
                    int nextPoint = ___data.GetNextPoints(level);
                    // Scan QualityStarts for its smallest and largest entries; craftingTiers ends
                    // equal to the array length. For {10, 30, 50} this gives minLvl 10, maxLvl 50
                    // and three tiers. With an empty array, minLvl stays at the 99999 sentinel and
                    // maxLvl at 0.
                    float minLvl = 99999;
                    float maxLvl = 0;
                    int craftingTiers = 0;
                    for (int i = 0; i < ___data.QualityStarts.Length; i++)
                    {
                        craftingTiers = craftingTiers + 1;
                        if (___data.QualityStarts[i] < minLvl)
                        {
                            minLvl = ___data.QualityStarts[i];
                        }
                        if (___data.QualityStarts[i] > maxLvl)
                        {
                            maxLvl = ___data.QualityStarts[i];
                        }
                    }
                    // Search the other-crafting table first. A matching category returns from most
                    // branches, but when level is above the adjusted lowest crafting level and no
                    // case applies, the search moves on to the next category and table.
                    foreach (string catKey in RebirthVariables.localOtherCrafting.Keys)
                    {
                        List<categoryCrafting> catObjects = RebirthVariables.localOtherCrafting[catKey];
                        foreach (categoryCrafting cat in catObjects)
                        {
                            // Calling ToLower on both sides makes the perk-name match
                            // case-insensitive.
                            if (cat.craftingPerk.ToLower() == ___data.Owner.Name.ToLower())
                            {
                                // Progress units for the category are read from the
                                // "$varZalroDex<category>PercUnit" entry.
                                float catUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                // catMax and catMin are the helper's values for the highest and
                                // lowest quality starts; they bound the rescaled percentage below.
                                float catMax = RebirthUtilities.GetCraftingOtherCategoryValue(___data.Owner.Name, maxLvl);
                                float catMin = RebirthUtilities.GetCraftingOtherCategoryValue(___data.Owner.Name, minLvl);
                                List<craftingLevels> levels = cat.levels;
                                // These are sentinels for the min/max scan over the category's
                                // level table. categoryMaxLvl and currentLowestLevel are both
                                // overwritten before they are used.
                                float categoryMaxLvl = 0;
                                float craftingMaxLevel = 0;
                                float currentLowestLevel = 99999;
                                float craftingLowestLevel = 99999;
                                // This tracks the extremes of both columns; only the
                                // crafting-level extremes feed the branch tests below.
                                foreach (craftingLevels lvl in levels)
                                {
                                    if (lvl.categoryLevel > categoryMaxLvl)
                                    {
                                        categoryMaxLvl = lvl.categoryLevel;
                                    }
                                    if (lvl.categoryLevel < currentLowestLevel)
                                    {
                                        currentLowestLevel = lvl.categoryLevel;
                                    }
                                    if (lvl.craftingLevel > craftingMaxLevel)
                                    {
                                        craftingMaxLevel = lvl.craftingLevel;
                                    }
                                    if (lvl.craftingLevel < craftingLowestLevel)
                                    {
                                        craftingLowestLevel = lvl.craftingLevel;
                                    }
                                }
                                // The lowest crafting level is moved down by 10 and clamped at
                                // zero, so 5 becomes 0 and 30 becomes 20.
                                craftingLowestLevel = craftingLowestLevel - 10;
                                if (craftingLowestLevel < 0)
                                {
                                    craftingLowestLevel = 0;
                                }
                                // The scanned category minimum is replaced by the helper's value
                                // at the adjusted crafting level; catDiff is then how far the
                                // PercUnit variable sits above it.
                                currentLowestLevel = RebirthUtilities.GetCraftingOtherCategoryValue(___data.Owner.Name, craftingLowestLevel);
                                float catDiff = catUnit - currentLowestLevel;
                                // Multiplying by 10000, truncating and dividing by 100 keeps two
                                // decimals without rounding, so catDiff 1 with catMax 3 gives
                                // 33.33.
                                float percentage = (float)Math.Truncate((catDiff / catMax) * 100f * 100) / 100;
                                // The first case covers a next point whose preceding level lies in
                                // [craftingLowestLevel, craftingMaxLevel). It also covers a
                                // single-tier progression whose only quality start equals the next
                                // point.
                                if ((nextPoint - 1 >= craftingLowestLevel && nextPoint - 1 < craftingMaxLevel) || (craftingTiers == 1 && minLvl == nextPoint))
                                {
                                    if (level >= craftingLowestLevel)
                                    {
                                        // At or past the first quality start, the percentage is
                                        // rescaled between catMin and catMax: catDiff 75, catMin
                                        // 50 and catMax 150 give 25.
                                        if (level >= minLvl)
                                        {
                                            percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                        }
                                        else if (level < minLvl)
                                        {
                                            // Below the first quality start, the unscaled
                                            // percentage against catMax is shown, in the same
                                            // green-tagged format as the line after this block.
                                            _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                            __result = true;
                                            return false;
                                        }
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else
                                    {
                                        // Below the adjusted lowest level, the yellow value
                                        // measures progress from a floor of catMin minus PercUnit
                                        // against a ceiling the helper derives from PercUnit.
                                        // Example: catMin 100, PercUnit 40 and ceiling 20 give a
                                        // floor of 60 and 1 - 60/80 = 0.25, shown as 25.
                                        float categoryExpertisePercUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                        float categoryExpertiseFloorUnit = catMin - categoryExpertisePercUnit;
                                        categoryMaxLvl = RebirthUtilities.GetOtherCategoryCeilingFromNetFloor(catKey, categoryExpertisePercUnit);
                                        float categoryExpertiseCeilingUnit = catMin - categoryMaxLvl;

                                        percentage = (float)Math.Truncate((1 - (categoryExpertiseFloorUnit / (catMin - categoryMaxLvl))) * 100f * 100) / 100;
                                        _value = "[d1cd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                }
                                else if (minLvl <= nextPoint && craftingTiers > 1)
                                {
                                    // This case is reached with several tiers and the next point
                                    // at or past the first quality start. Strictly past it, the
                                    // rescaled green value is shown; at exactly ten levels below
                                    // the first start, the yellow floor-to-ceiling value; anything
                                    // else gives an empty string.
                                    if (minLvl < nextPoint)
                                    {
                                        percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else if (level == (minLvl - 10))
                                    {
                                        float categoryExpertisePercUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                        float categoryExpertiseFloorUnit = catMin - categoryExpertisePercUnit;
                                        categoryMaxLvl = RebirthUtilities.GetOtherCategoryCeilingFromNetFloor(catKey, categoryExpertisePercUnit);
                                        float categoryExpertiseCeilingUnit = catMin - categoryMaxLvl;
                                        percentage = (float)Math.Truncate((1 - (categoryExpertiseFloorUnit / (catMin - categoryMaxLvl))) * 100f * 100) / 100;
                                        _value = "[d1cd84]" + percentage.ToString() + "[-]%";
                                    }
                                    else
                                    {
                                        _value = "";
                                    }
                                    // Both the yellow outcome and the empty outcome of this case
                                    // finish here with __result set.
                                    __result = true;
                                    return false;
                                }
                                else if (level == craftingLowestLevel)
                                {
                                    // At exactly the adjusted lowest level, the unscaled
                                    // percentage is shown only when the category's crafting levels
                                    // reach beyond the first quality start.
                                    if (craftingMaxLevel > minLvl)
                                    {
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    _value = "";
                                    __result = true;
                                    return false;
                                }
                                else if (level < craftingLowestLevel)
                                {
                                    // Below the adjusted lowest level, only a single-tier
                                    // progression whose next point is that level shows a value:
                                    // 100 minus the shortfall of PercUnit as a share of the lowest
                                    // value. A lowest value of 200 with PercUnit 150 gives 100 -
                                    // 25 = 75.
                                    if (nextPoint == craftingLowestLevel && craftingTiers == 1)
                                    {
                                        catDiff = currentLowestLevel - catUnit;
                                        float leftToNextLevel = 100 - ((catDiff / currentLowestLevel) * 100);
                                        // This truncates to two decimals, like the other
                                        // percentages.
                                        leftToNextLevel = (float)Math.Truncate(leftToNextLevel * 100f) / 100;
                                        _value = "[8fbd84]" + leftToNextLevel.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else
                                    {
                                        _value = "";
                                        __result = true;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    // The genetics table is searched next with the same branch structure, using
                    // the genetics helpers.
                    foreach (string catKey in RebirthVariables.localGeneticsCrafting.Keys)
                    {
                        List<categoryCrafting> catObjects = RebirthVariables.localGeneticsCrafting[catKey];
                        foreach (categoryCrafting cat in catObjects)
                        {
                            if (cat.craftingPerk.ToLower() == ___data.Owner.Name.ToLower())
                            {
                                float catUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                float catMax = RebirthUtilities.GetCraftingGeneticsCategoryValue(___data.Owner.Name, maxLvl);
                                float catMin = RebirthUtilities.GetCraftingGeneticsCategoryValue(___data.Owner.Name, minLvl);
                                List<craftingLevels> levels = cat.levels;
                                float categoryMaxLvl = 0;
                                float craftingMaxLevel = 0;
                                float currentLowestLevel = 99999;
                                float craftingLowestLevel = 99999;
                                foreach (craftingLevels lvl in levels)
                                {
                                    if (lvl.categoryLevel > categoryMaxLvl)
                                    {
                                        categoryMaxLvl = lvl.categoryLevel;
                                    }
                                    if (lvl.categoryLevel < currentLowestLevel)
                                    {
                                        currentLowestLevel = lvl.categoryLevel;
                                    }
                                    if (lvl.craftingLevel > craftingMaxLevel)
                                    {
                                        craftingMaxLevel = lvl.craftingLevel;
                                    }
                                    if (lvl.craftingLevel < craftingLowestLevel)
                                    {
                                        craftingLowestLevel = lvl.craftingLevel;
                                    }
                                }
                                // Clamped at zero without the 10-level drop used by the other two
                                // tables.
                                if (craftingLowestLevel < 0)
                                {
                                    craftingLowestLevel = 0;
                                }
                                // Helper value at the unadjusted lowest crafting level.
                                currentLowestLevel = RebirthUtilities.GetCraftingGeneticsCategoryValue(___data.Owner.Name, craftingLowestLevel);
                                float catDiff = catUnit - currentLowestLevel;
                                float percentage = (float)Math.Truncate((catDiff / catMax) * 100f * 100) / 100;
                                if ((nextPoint - 1 >= craftingLowestLevel && nextPoint - 1 < craftingMaxLevel) || (craftingTiers == 1 && minLvl == nextPoint))
                                {
                                    // Unlike the other-crafting table, this case also needs
                                    // quality data; without it, or below the lowest level, the
                                    // binding is blank.
                                    if (level >= craftingLowestLevel && ___data.HasQuality)
                                    {
                                        if (level >= minLvl)
                                        {
                                            percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                        }
                                        else if (level < minLvl)
                                        {
                                            _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                            __result = true;
                                            return false;
                                        }
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    // Reached when the level is below the lowest crafting level or
                                    // the entry has no quality data.
                                    _value = "";
                                    __result = true;
                                    return false;
                                }
                                else if (minLvl <= nextPoint && craftingTiers > 1)
                                {
                                    if (minLvl < nextPoint)
                                    {
                                        percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else if (level == (minLvl - 10))
                                    {
                                        float categoryExpertisePercUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                        float categoryExpertiseFloorUnit = catMin - categoryExpertisePercUnit;
                                        categoryMaxLvl = RebirthUtilities.GetGeneticsCategoryCeilingFromNetFloor(catKey, categoryExpertisePercUnit);
                                        float categoryExpertiseCeilingUnit = catMin - categoryMaxLvl;
                                        // The same floor-to-ceiling yellow formula as in the
                                        // other-crafting table, with the ceiling taken from the
                                        // genetics helper.
                                        percentage = (float)Math.Truncate((1 - (categoryExpertiseFloorUnit / (catMin - categoryMaxLvl))) * 100f * 100) / 100;
                                        _value = "[d1cd84]" + percentage.ToString() + "[-]%";
                                    }
                                    else
                                    {
                                        _value = "";
                                    }
                                    __result = true;
                                    return false;
                                }
                                else if (level == craftingLowestLevel)
                                {
                                    if (craftingMaxLevel > minLvl)
                                    {
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    _value = "";
                                    __result = true;
                                    return false;
                                }
                                else if (level < craftingLowestLevel)
                                {
                                    // As in the other table, only a single-tier progression whose
                                    // next point is the lowest crafting level shows the share
                                    // already reached.
                                    if (nextPoint == craftingLowestLevel && craftingTiers == 1)
                                    {
                                        catDiff = currentLowestLevel - catUnit;
                                        float leftToNextLevel = 100 - ((catDiff / currentLowestLevel) * 100);
                                        leftToNextLevel = (float)Math.Truncate(leftToNextLevel * 100f) / 100;
                                        _value = "[8fbd84]" + leftToNextLevel.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else
                                    {
                                        _value = "";
                                        __result = true;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    // The expertise table is searched last. It uses the perk helpers and can
                    // replace the green value with a class percentage.
                    foreach (string catKey in RebirthVariables.localExpertiseCrafting.Keys)
                    {
                        List<categoryCrafting> catObjects = RebirthVariables.localExpertiseCrafting[catKey];
                        foreach (categoryCrafting cat in catObjects)
                        {
                            if (cat.craftingPerk.ToLower() == ___data.Owner.Name.ToLower())
                            {
                                float catUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                float catMax = RebirthUtilities.GetCraftingPerksCategoryValue(___data.Owner.Name, maxLvl);
                                float catMin = RebirthUtilities.GetCraftingPerksCategoryValue(___data.Owner.Name, minLvl);
                                List<craftingLevels> levels = cat.levels;
                                float categoryMaxLvl = 0;
                                float craftingMaxLevel = 0;
                                float currentLowestLevel = 99999;
                                float craftingLowestLevel = 99999;
                                foreach (craftingLevels lvl in levels)
                                {
                                    if (lvl.categoryLevel > categoryMaxLvl)
                                    {
                                        categoryMaxLvl = lvl.categoryLevel;
                                    }
                                    if (lvl.categoryLevel < currentLowestLevel)
                                    {
                                        currentLowestLevel = lvl.categoryLevel;
                                    }
                                    if (lvl.craftingLevel > craftingMaxLevel)
                                    {
                                        craftingMaxLevel = lvl.craftingLevel;
                                    }
                                    if (lvl.craftingLevel < craftingLowestLevel)
                                    {
                                        craftingLowestLevel = lvl.craftingLevel;
                                    }
                                }
                                // Lowered by 10 and clamped at zero, matching the other-crafting
                                // table.
                                craftingLowestLevel = craftingLowestLevel - 10;
                                if (craftingLowestLevel < 0)
                                {
                                    craftingLowestLevel = 0;
                                }
                                currentLowestLevel = RebirthUtilities.GetCraftingPerksCategoryValue(___data.Owner.Name, craftingLowestLevel);
                                float catDiff = catUnit - currentLowestLevel;
                                float percentage = (float)Math.Truncate((catDiff / catMax) * 100f * 100) / 100;
                                if ((nextPoint - 1 >= craftingLowestLevel && nextPoint - 1 < craftingMaxLevel) || (craftingTiers == 1 && minLvl == nextPoint))
                                {
                                    // Quality data is required here, as in the genetics table.
                                    if (level >= craftingLowestLevel && ___data.HasQuality)
                                    {
                                        if (level >= minLvl)
                                        {
                                            percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                            // If the perk maps to a class key whose Lvl constant
                                            // equals the perk's, the class's PercUnit minus that
                                            // constant is shown instead, tagged CLASS. For
                                            // example, PercUnit 2.5 with Lvl 2 gives "CLASS: 50%".
                                            // Otherwise the rescaled value falls through to the
                                            // green text below.
                                            string relatedClassKey = RebirthUtilities.GetClassFromPerk(catKey);
                                            // An empty key from GetClassFromPerk means the perk
                                            // has no related class, so no override is tried.
                                            if (relatedClassKey != "")
                                            {
                                                float categoryExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + catKey + "Lvl"];
                                                float catClassExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + relatedClassKey + "Lvl"];
                                                if (catClassExpertiseLevel == categoryExpertiseLevel)
                                                {
                                                    float catClass = RebirthVariables.localVariables["$varZalroDex" + relatedClassKey + "PercUnit"];
                                                    percentage = (float)Math.Truncate((catClass - catClassExpertiseLevel) * 100f * 100) / 100;
                                                    _value = "[d1cd84]CLASS[-]: " + percentage.ToString() + "%";
                                                    __result = true;
                                                    return false;
                                                }
                                            }
                                        }
                                        else if (level < minLvl)
                                        {
                                            _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                            __result = true;
                                            return false;
                                        }
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    _value = "";
                                    __result = true;
                                    return false;
                                }
                                else if (minLvl <= nextPoint && craftingTiers > 1)
                                {
                                    if (minLvl < nextPoint)
                                    {
                                        percentage = (float)Math.Truncate(((catDiff - catMin) / (catMax - catMin)) * 100f * 100) / 100;
                                        // The same class override as above, checked before the
                                        // rescaled green value is shown.
                                        string relatedClassKey = RebirthUtilities.GetClassFromPerk(catKey);
                                        if (relatedClassKey != "")
                                        {
                                            float categoryExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + catKey + "Lvl"];
                                            float catClassExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + relatedClassKey + "Lvl"];
                                            if (catClassExpertiseLevel == categoryExpertiseLevel)
                                            {
                                                float catClass = RebirthVariables.localVariables["$varZalroDex" + relatedClassKey + "PercUnit"];
                                                percentage = (float)Math.Truncate((catClass - catClassExpertiseLevel) * 100f * 100) / 100;
                                                _value = "[d1cd84]CLASS[-]: " + percentage.ToString() + "%";
                                                __result = true;
                                                return false;
                                            }
                                        }
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else if (level == (minLvl - 10))
                                    {
                                        // At ten levels below the first quality start, the class
                                        // override takes precedence over the yellow
                                        // floor-to-ceiling value.
                                        string relatedClassKey = RebirthUtilities.GetClassFromPerk(catKey);
                                        if (relatedClassKey != "")
                                        {
                                            float categoryExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + catKey + "Lvl"];
                                            float catClassExpertiseLevel = RebirthVariables.localConstants["$varZalroDex" + relatedClassKey + "Lvl"];
                                            if (catClassExpertiseLevel == categoryExpertiseLevel)
                                            {
                                                float catClass = RebirthVariables.localVariables["$varZalroDex" + relatedClassKey + "PercUnit"];
                                                percentage = (float)Math.Truncate((catClass - catClassExpertiseLevel) * 100f * 100) / 100;
                                                _value = "[d1cd84]CLASS[-]: " + percentage.ToString() + "%";
                                                __result = true;
                                                return false;
                                            }
                                        }
                                        float categoryExpertisePercUnit = RebirthVariables.localVariables["$varZalroDex" + catKey + "PercUnit"];
                                        float categoryExpertiseFloorUnit = catMin - categoryExpertisePercUnit;
                                        categoryMaxLvl = RebirthUtilities.GetExpertiseCategoryCeilingFromNetFloor(catKey, categoryExpertisePercUnit);
                                        float categoryExpertiseCeilingUnit = catMin - categoryMaxLvl;
                                        percentage = (float)Math.Truncate((1 - (categoryExpertiseFloorUnit / (catMin - categoryMaxLvl))) * 100f * 100) / 100;
                                        _value = "[d1cd84]" + percentage.ToString() + "[-]%";
                                    }
                                    else
                                    {
                                        _value = "";
                                    }
                                    __result = true;
                                    return false;
                                }
                                else if (level == craftingLowestLevel)
                                {
                                    if (craftingMaxLevel > minLvl)
                                    {
                                        _value = "[8fbd84]" + percentage.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    _value = "";
                                    __result = true;
                                    return false;
                                }
                                else if (level < craftingLowestLevel)
                                {
                                    if (nextPoint == craftingLowestLevel && craftingTiers == 1)
                                    {
                                        // This is the shortfall of PercUnit below the lowest
                                        // value; the next line turns it into the share already
                                        // reached.
                                        catDiff = currentLowestLevel - catUnit;
                                        float leftToNextLevel = 100 - ((catDiff / currentLowestLevel) * 100);
                                        leftToNextLevel = (float)Math.Truncate(leftToNextLevel * 100f) / 100;
                                        _value = "[8fbd84]" + leftToNextLevel.ToString() + "[-]%";
                                        __result = true;
                                        return false;
                                    }
                                    else
                                    {
                                        _value = "";
                                        __result = true;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                // Fallback when no category matched or no branch returned: the player's level and
                // the next point joined by a slash, such as "3/5", or empty for an invalid entry.
                _value = bIsValid ? string.Format("{0}/{1}",
                    entityPlayer.Progression.GetProgressionValue(___data.Owner.Name).Level,
                    ___data.GetNextPoints(entityPlayer.Progression.GetProgressionValue(___data.Owner.Name).Level).ToString()
                    ) : "";

                __result = true;
                return false;
            }
            // Any other binding is left to the game's own GetBindingValue.
            return true;
        }
    }

}
