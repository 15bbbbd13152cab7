/*
 * Builds the harvest prompt for grown crops, showing how many items the player would pick up.
 * Outside the editor it starts from the first Harvest drop entry and adds a fertility bonus from
 * the block below. It then adds bonuses from the perkLivingOffTheLand perk and the
 * ZalroDexAchievementCrops progression, according to the list the block name is in, and formats
 * the pickupCrops text. In the editor the original method runs unchanged.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace Harmony.CropsGrownPatches
{
    [HarmonyPatch(typeof(BlockCropsGrown), "GetActivationText")]
    public class GetActivationTextPatch
    {
        public static bool Prefix(BlockCropsGrown __instance, ref string __result, WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
        {
            if (_world.IsEditor()) return true;

            List<Block.SItemDropProb> list = null;
            int num3;
            // Only the first Harvest entry counts, with its minCount clamped at 0. If there is no
            // Harvest entry or the count is 0, the prompt is null.
            if (__instance.itemsToDrop.TryGetValue(EnumDropEvent.Harvest, out list) && (num3 = Utils.FastMax(0, list[0].minCount)) > 0)
            {
                //harvest crop count mod
                if (_blockPos.y > 1)
                {
                    // The bonus is the fertile level of the block below divided by
                    // bonusHarvestDivisor, truncated; for example, level 5 over divisor 2 adds 2.
                    // No bonus applies at height 1 or below.
                    int levels = (int)((float)_world.GetBlock(_blockPos - Vector3i.up).Block.blockMaterial.FertileLevel / __instance.bonusHarvestDivisor);
                    num3 += levels;
                }
                int isPerkCrop = 0;
                int modCropOutput = 0;
                // isPerkCrop is 1 for names in the first list and 2 for the Player names in the
                // second; any other name is 0 and gets no bonus. plantedMushroom3Harvest is in
                // both lists and the first test wins, so it gets 1.
                string bname = _blockValue.Block.GetBlockName();
                //checks to apply for most crops
                if (bname == "plantedMushroom3Harvest" ||
                    bname == "mushroom01" ||
                    bname == "mushroom02" ||
                    bname == "plantedYucca3Harvest" ||
                    bname == "plantedCotton3Harvest" ||
                    bname == "plantedCoffee3Harvest" ||
                    bname == "plantedGoldenrod3Harvest" ||
                    bname == "plantedAloe3Harvest" ||
                    bname == "plantedBlueberry3Harvest" ||
                    bname == "plantedPotato3Harvest" ||
                    bname == "plantedChrysanthemum3Harvest" ||
                    bname == "plantedCorn3Harvest" ||
                    bname == "plantedGraceCorn3Harvest" ||
                    bname == "plantedHop3Harvest" ||
                    bname == "plantedSnowberry3Harvest" ||
                    bname == "plantedPumpkin3Harvest" ||
                    bname == "plantedCorn2Deco")
                    {
                    isPerkCrop = 1;
                    }
                //checks to apply for player crop harvest
                else if (bname == "plantedMushroom3Harvest" ||
                        bname == "plantedMushroom3HarvestPlayer" ||
                        bname == "plantedYucca3HarvestPlayer" ||
                        bname == "plantedCotton3HarvestPlayer" ||
                        bname == "plantedCoffee3HarvestPlayer" ||
                        bname == "plantedGoldenrod3HarvestPlayer" ||
                        bname == "plantedAloe3HarvestPlayer" ||
                        bname == "plantedBlueberry3HarvestPlayer" ||
                        bname == "plantedPotato3HarvestPlayer" ||
                        bname == "plantedChrysanthemum3HarvestPlayer" ||
                        bname == "plantedCorn3HarvestPlayer" ||
                        bname == "plantedGraceCorn3HarvestPlayer" ||
                        bname == "plantedHop3HarvestPlayer" ||
                        bname == "plantedSnowberry3HarvestPlayer" ||
                        bname == "plantedPumpkin3HarvestPlayer")
                    {
                    isPerkCrop = 2;
                    }
                // In the comments below, modCrop means isPerkCrop 1 and PerkCrop means isPerkCrop
                // 2. A missing progression, or a level outside 1 to 3, adds nothing.
                ProgressionValue progressionValue = _entityFocusing.Progression.GetProgressionValue("perkLivingOffTheLand");
                ProgressionValue recipePatchValue = _entityFocusing.Progression.GetProgressionValue("ZalroDexAchievementCrops");
                if (progressionValue != null)
                {
                    // Perk level 1 = 1 crop output for modCrop, 0 for PerkCrop
                    if (progressionValue.Level == 1 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    else if (progressionValue.Level == 1 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 0;
                    }
                    // Perk level 2 = 1 crop output for modCrop, 1 for PerkCrop
                    if (progressionValue.Level == 2 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    else if (progressionValue.Level == 2 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    // Perk level 3 = 2 crop output for modCrop, 1 for PerkCrop
                    if (progressionValue.Level == 3 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 2;
                    }
                    else if (progressionValue.Level == 3 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                }
                // Adds on top of the perk bonus, so the two bonuses stack.
                if (recipePatchValue != null)
                {
                    // Level 1 = 1 crop output for modCrop, 0 for PerkCrop
                    if (recipePatchValue.Level == 1 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    else if (recipePatchValue.Level == 1 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 0;
                    }
                    // Level 2 = 1 crop output for modCrop, 1 for PerkCrop
                    if (recipePatchValue.Level == 2 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    else if (recipePatchValue.Level == 2 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 1;
                    }
                    // Level 3 = 2 crop output for modCrop, 2 for PerkCrop
                    if (recipePatchValue.Level == 3 && isPerkCrop == 1)
                    {
                        modCropOutput = modCropOutput + 2;
                    }
                    else if (recipePatchValue.Level == 3 && isPerkCrop == 2)
                    {
                        modCropOutput = modCropOutput + 2;
                    }
                }

                // For example, minCount 2, a fertility bonus of 1, isPerkCrop 1, perk level 3 and
                // achievement level 2 give 2 + 1 + 2 + 1 = 6.
                num3 = num3 + modCropOutput;
                // The text takes the count and the localized name of the first drop's item.
                __result = string.Format(Localization.Get("pickupCrops"), num3, Localization.Get(list[0].name));
                return false;
            }
            else
            {
                __result = null;
            }
            // Returning false outside the editor keeps the original from overwriting this result,
            // null included.
            return false;
        }
    }
}
