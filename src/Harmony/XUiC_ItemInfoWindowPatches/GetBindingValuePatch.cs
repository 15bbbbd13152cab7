/*
 * After the item info window resolves a binding, adds bonus details taken from the item's
 * metadata. itemtypeicon and hasitemtypeicon are overridden only when
 * RebirthUtilities.ScenarioSkip() is true and the item carries all four keys: bonus, level, type
 * and active. itemdescription is always rebuilt from the localized description, any unlocked
 * item's description, and bonus lines when ScenarioSkip holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;

namespace Harmony.XUiC_ItemInfoWindowPatches
{
    [HarmonyPatch(typeof(XUiC_ItemInfoWindow))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_ItemInfoWindow __instance, ref string value, string bindingName)
        {
            if (bindingName == "itemtypeicon")
            {
                if (RebirthUtilities.ScenarioSkip())
                {
                    ItemValue itemInfo = __instance.itemStack.itemValue;

                    if (itemInfo != null && itemInfo.HasMetadata("bonus") && itemInfo.HasMetadata("level") && itemInfo.HasMetadata("type") && itemInfo.HasMetadata("active"))
                    {
                        // The icon is the raw bonus metadata string.
                        value = (string)itemInfo.GetMetadata("bonus");
                    }
                }
            }
            else if (bindingName == "hasitemtypeicon")
            {
                // An empty stack keeps the original value.
                if (!__instance.itemStack.IsEmpty())
                {
                    if (RebirthUtilities.ScenarioSkip())
                    {
                        ItemValue itemInfo = __instance.itemStack.itemValue;

                        if (itemInfo != null && itemInfo.HasMetadata("bonus") && itemInfo.HasMetadata("level") && itemInfo.HasMetadata("type") && itemInfo.HasMetadata("active"))
                        {
                            value = "true";
                        }
                    }
                }
            }
            else if (bindingName == "itemdescription")
            {
                // Discards the original text; a null itemClass yields an empty description.
                value = "";

                if (__instance.itemClass != null)
                {
                    if (__instance.itemClass.IsBlock())
                    {
                        // Blocks take their description key from the Block.list entry at the item
                        // class's Id.
                        string descriptionKey = Block.list[__instance.itemClass.Id].DescriptionKey;

                        // A key without a localization entry leaves the description empty.
                        if (Localization.Exists(descriptionKey))
                            value = Localization.Get(descriptionKey);
                    }
                    else
                    {
                        string descriptionKey = __instance.itemClass.DescriptionKey;

                        if (Localization.Exists(descriptionKey))
                            value = Localization.Get(descriptionKey);
                        // A non-empty Unlocks name appends the unlocked item's description after a
                        // blank line; a name with no item class adds nothing.
                        if (__instance.itemClass.Unlocks != "")
                        {
                            ItemClass unlockClass = ItemClass.GetItemClass(__instance.itemClass.Unlocks);

                            if (unlockClass != null)
                                value = value + "\n\n" + Localization.Get(unlockClass.DescriptionKey);
                        }
                        // Bonus lines apply only to non-block items, since this check sits inside
                        // the else branch.
                        if (RebirthUtilities.ScenarioSkip())
                        {
                            ItemValue itemInfo = __instance.itemStack.itemValue;

                            if (itemInfo != null && itemInfo.HasMetadata("bonus") && itemInfo.HasMetadata("level") && itemInfo.HasMetadata("type") && itemInfo.HasMetadata("active"))
                            {
                                // An active value of 1 adds the bonus looked up as "xui" plus the
                                // bonus value, its level, and a trigger-chance line. An active
                                // value of 2 uses the bonus value plus "Name" and has no chance
                                // line, and other values add nothing. Bracketed hex codes colour
                                // the text, and [-] ends each colour.
                                if ((int)itemInfo.GetMetadata("active") == 1)
                                {
                                    value = value + "\n\n" + Localization.Get("statBonus").ToUpper() + ": " + string.Format("{0} [c9c7c7]([-]{1} [e0dcab]{2}[-][c9c7c7])[-]", Localization.Get("xui" + (string)itemInfo.GetMetadata("bonus")), Localization.Get("ttLevelFull"), (int)itemInfo.GetMetadata("level"));

                                    List<string> tags = itemInfo.ItemClass.ItemTags.GetTagNames();
                                    bool isMeleeWeapon = RebirthUtilities.isMeleeWeapon(tags);
                                    // The chance comes from GetBonusChance with a melee flag
                                    // derived from the item's tags, and is shown with two decimals
                                    // followed by %.
                                    float chance = RebirthUtilities.GetBonusChance(itemInfo, isMeleeWeapon, true);

                                    value = value + "\n" + Localization.Get("statChanceToTrigger").ToUpper() + ": [e0dcab]" + RebirthUtilities.FormatFloat(chance, 2) + "[-]%";
                                }
                                else if ((int)itemInfo.GetMetadata("active") == 2)
                                {
                                    value = value + "\n\n" + Localization.Get("statBonus").ToUpper() + ": " + string.Format("{0} [c9c7c7]([-]{1} [e0dcab]{2}[-][c9c7c7])[-]", Localization.Get((string)itemInfo.GetMetadata("bonus") + "Name"), Localization.Get("ttLevelFull"), (int)itemInfo.GetMetadata("level"));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
