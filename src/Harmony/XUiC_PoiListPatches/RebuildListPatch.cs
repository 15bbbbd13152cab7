/*
 * A Harmony prefix replaces the POI list rebuild. It walks every dynamic prefab instance, records
 * the difficulty tier range only until the list has been opened once, applies the small-POI and
 * tier filters, drops prefabs tagged rwgonly, streettile or hideui, then sorts the entries.
 * Finally it resets the selection and filtered entries and refreshes the view, and the original
 * method is skipped.
 */
using HarmonyLib;
using System.Collections.Generic;

namespace Harmony.XUiC_PoiListPatches
{
    [HarmonyPatch(typeof(XUiC_PoiList))]
    [HarmonyPatch("RebuildList")]
    public class RebuildListPatch
    {
        public static bool Prefix(XUiC_PoiList __instance, bool _resetFilter)
        {
            // Entries are cleared even when no game manager or decorator exists, which leaves the
            // list empty.
            __instance.allEntries.Clear();
            if (GameManager.Instance != null)
            {
                List<PrefabInstance> dynamicPrefabs = GameManager.Instance.GetDynamicPrefabDecorator()?.GetDynamicPrefabs();
                if (dynamicPrefabs != null)
                {
                    foreach (PrefabInstance prefabInstance in dynamicPrefabs)
                    {
                        // MinTier and MaxTier only change while openedBefore is false. This method
                        // never sets that flag.
                        if (!__instance.openedBefore)
                        {
                            __instance.MinTier = UnityEngine.Mathf.Min((int)prefabInstance.prefab.DifficultyTier, __instance.MinTier);
                            __instance.MaxTier = UnityEngine.Mathf.Max((int)prefabInstance.prefab.DifficultyTier, __instance.MaxTier);
                        }
                        // With the small-POI filter on, instances with a bounding volume below 100
                        // are skipped. A negative filterTier accepts every tier.
                        if ((!__instance.filterSmallPois || prefabInstance.boundingBoxSize.Volume() >= 100) && (__instance.filterTier < 0 || prefabInstance.prefab.DifficultyTier == __instance.filterTier))
                        {
                            // The tag set is parsed again for every prefab instance.
                            if (!prefabInstance.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("rwgonly,streettile,hideui")))
                            {
                                __instance.allEntries.Add(new XUiC_PoiList.PoiListEntry(prefabInstance));
                            }
                        }
                    }
                }
            }

            __instance.allEntries.Sort();
            // The selection and the filtered list are cleared before RefreshView, so nothing
            // points at entries that no longer exist.
            __instance.SelectedEntry = null;
            if (__instance.filteredEntries != null)
            {
                __instance.filteredEntries.Clear();
            }
            __instance.RefreshView(_resetFilter, true);

            return false;
        }
    }
}
