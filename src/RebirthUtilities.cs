using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class RebirthUtilities
{
    public static PrefabInstance GetPrefabAtPosition(Vector3 position)
    {
        var pis = new List<PrefabInstance>();
        PrefabInstance largestPi = null;
        int maxSleeperVolumeCount = 0;

        // Both X bounds and both Z bounds are the same truncated coordinate, so only POIs whose
        // footprint covers that single column are collected.
        GameManager.Instance.World.GetPOIsAtXZ((int) position.x, (int) position.x, (int) position.z, (int) position.z, pis);
        for(int i=0;i<pis.Count;i++)
        {
            var spawnPi = pis[i];
            if(spawnPi != null)
            {
                bool hideUi = spawnPi.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("hideui"));
                Vector3 prefabCenter = new Vector3(spawnPi.boundingBoxPosition.x + (spawnPi.boundingBoxSize.x / 2f), spawnPi.boundingBoxPosition.y, spawnPi.boundingBoxPosition.z + (spawnPi.boundingBoxSize.z / 2f));
                if (RebirthVariables.testPurge2)
                {
                    Log.Out("RebirthUtilities-GetPrefabAtPosition spawnPi.prefab.PrefabName: " + spawnPi.prefab.PrefabName);
                    Log.Out("RebirthUtilities-GetPrefabAtPosition spawnPi.boundingBoxPosition: " + spawnPi.boundingBoxPosition.ToString());
                    Log.Out("RebirthUtilities-GetPrefabAtPosition spawnPi.boundingBoxSize: " + spawnPi.boundingBoxSize.ToString());
                    Log.Out("RebirthUtilities-GetPrefabAtPosition spawnPi.prefab.Tags: " + spawnPi.prefab.Tags.ToString());
                    Log.Out("RebirthUtilities-GetPrefabAtPosition spawnPi.prefab.SleeperVolumes.Count: " + spawnPi.prefab.SleeperVolumes.Count.ToString());
                    Log.Out("RebirthUtilities-GetPrefabAtPosition position / location: " + position.ToString() + " / " + prefabCenter.ToString());
                }
                if (!hideUi)
                {
                    // The center is compared with exact float equality against the bounding box
                    // corner plus half its size, so this early return fires only when the caller
                    // passes a position built the same way.
                    if (prefabCenter == position)
                    {
                        if (RebirthVariables.testPurge2) Log.Out("RebirthUtilities-GetPrefabAtPosition RETURN spawnPi");
                        return spawnPi;
                    }
                    // Only POIs without the hideui tag and with at least one sleeper volume can
                    // become the candidate.
                    int sleeperVolumeCount = spawnPi.prefab.SleeperVolumes.Count;
                    if (sleeperVolumeCount > 0)
                    {
                        // The first POI with sleeper volumes always becomes the candidate, even if
                        // it is tagged streettile or rwgonly.
                        if (maxSleeperVolumeCount == 0)
                        {
                            largestPi = spawnPi;
                            maxSleeperVolumeCount = sleeperVolumeCount;
                        }
                        else
                        {
                            // A later candidate replaces the current one only when the current one
                            // is a street tile or rwg-only piece and the new one is not. Two
                            // ordinary POIs keep the first one found, whatever their volume
                            // counts.
                            if (largestPi != null && !spawnPi.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("streettile,rwgonly")) && largestPi.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("streettile,rwgonly")))
                            {
                                largestPi = spawnPi;
                                maxSleeperVolumeCount = sleeperVolumeCount;
                            }
                            else if (largestPi == null)
                            {
                                largestPi = spawnPi;
                                maxSleeperVolumeCount = sleeperVolumeCount;
                            }
                        }
                    }
                }
            }
        }

        if (largestPi != null)
        {
            return largestPi;
        }

        // This is the fallback when no visible POI with sleeper volumes covers the column. The
        // result may still be null, and callers must handle that.
        PrefabInstance poi = GameManager.Instance.World.GetPOIAtPosition(position, false);
        if (poi != null)
        {
            if (RebirthVariables.testPurge2)
            {
                Log.Out("RebirthUtilities-GetPrefabAtPosition RETURN OTHER PrefabName: " + poi.prefab.PrefabName);
                Log.Out("RebirthUtilities-GetPrefabAtPosition RETURN OTHER sleeperVolumes.Count: " + poi.sleeperVolumes.Count.ToString());
            }
        }
        return poi;
    }

    /// <summary>
    /// Gives the player one random starter piece for each of the four armour slots. Slot indices 0
    /// to 3 follow the order of the lists below.
    /// </summary>
    public static void RandomizePlayerEquipment(EntityPlayerLocal player)
    {
        System.Random random = new System.Random();

        // Define a list of equipment sets
        List<List<string>> armorItems = new List<List<string>>
        {
            new List<string> { "armorLumberjackHelmet", "armorRogueHelmet", "armorScavengerHelmet", "armorAthleticHelmet", "armorFarmerHelmet" },
            new List<string> { "armorLumberjackOutfit", "armorRogueOutfit", "armorScavengerOutfit", "armorAthleticOutfit", "armorFarmerOutfit" },
            new List<string> { "armorLumberjackGloves", "armorRogueGloves", "armorScavengerGloves", "armorAthleticGloves", "armorFarmerGloves" },
            new List<string> { "armorLumberjackBoots", "armorRogueBoots", "armorScavengerBoots", "armorAthleticBoots", "armorFarmerBoots" }
        };

        // Each inner list is indexed by slot, so reordering the lists changes which slot receives
        // which piece.
        for (int i = 0; i < armorItems.Count; i++)
        {
            // Randomly select an item from the current set
            string itemName = armorItems[i][random.Next(armorItems[i].Count)];

            // Create a new item and set its mods and quality to 1
            ItemValue newItem = ItemClass.GetItem(itemName, false);
            newItem.Quality = 1;
            // A fresh array of four null entries replaces any mods the item came with.
            newItem.Modifications = new ItemValue[4]; // Clear mods

            // Equip the item on the player
            player.equipment.SetSlotItem(i, newItem, true);

            // Refresh the equipment display
            var playerInventory = LocalPlayerUI.GetUIForPlayer(player).xui.PlayerInventory;
            playerInventory.xui.PlayerEquipment.RefreshEquipment();
        }
    }

    /// <summary>
    /// Counts the uncleared sleeper volumes of a POI and updates the purge display. With
    /// sendToClient set, the results go to the touching player's client and the shared
    /// RebirthVariables counters are left alone. With it clear, the results are written to the
    /// local RebirthVariables state. The checkSleeperVolumes flag stays set while this runs and is
    /// cleared on every exit path.
    /// </summary>
    public static IEnumerator checkSleeperVolumes(PrefabInstance poiatPosition, EntityPlayer _playerTouched, int maxSleeperVolumeCount, bool sendToClient = false)
    {
        RebirthVariables.checkSleeperVolumes = true;
        // Street tiles, rwg-only pieces and hidden POIs start out bypassed, so by default they do
        // not wake sleeper volumes.
        var shouldBypass = poiatPosition.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("rwgonly,streettile,hideui"));
        if (RebirthVariables.testPurge)
        {
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.name: " + poiatPosition.name);
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.PrefabName: " + poiatPosition.prefab.PrefabName);
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.Tags: " + poiatPosition.prefab.Tags.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.DifficultyTier: " + poiatPosition.prefab.DifficultyTier.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.statistics.ToString(): " + poiatPosition.prefab.statistics.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.entities.Count: " + poiatPosition.prefab.entities.Count.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.ThemeTags: " + poiatPosition.prefab.ThemeTags.ToString());
        }

        // The cleared record is keyed by prefab name plus bounding box corner, so two copies of
        // the same prefab are tracked separately.
        if (RebirthManager.IsPrefabCleared(poiatPosition.prefab.PrefabName, new Vector3(poiatPosition.boundingBoxPosition.x, poiatPosition.boundingBoxPosition.y, poiatPosition.boundingBoxPosition.z)))
        {
            if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes PREFAB IS ALREADY CLEARED");
            if (sendToClient)
            {
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 0");
                // In this message, scenario display 1 with false hides the purge display on the
                // client.
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1, false), false, _playerTouched.entityId, -1, -1, null, 192);
            }
            else
            {
                RebirthVariables.purgeDisplay = false;
            }
            RebirthVariables.checkSleeperVolumes = false;
            yield break;
        }

        if (RebirthVariables.testPurge) Log.Out("==========================================================================");

        bool shouldActivate = false;
        int numSpawns = 0;
        int numCurrentSpawns = 0;
        int numVolumes = 0;
        int clearedSleeperVolumeCount = 0;
        int totalSleeperVolumeCount = poiatPosition.prefab.SleeperVolumes.Count;
        if (RebirthVariables.testPurge)
        {
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.prefab.SleeperVolumes.Count: " + totalSleeperVolumeCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.name: " + poiatPosition.name);
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.sleeperVolumes.Count: " + poiatPosition.sleeperVolumes.Count.ToString());
        }
        // A POI that has sleeper volumes and no hideui tag is never bypassed, even if it is tagged
        // streettile or rwgonly.
        if (totalSleeperVolumeCount > 0 && !poiatPosition.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("hideui")))
        {
            shouldBypass = false;
        }
        foreach (var sleeperVolume in poiatPosition.sleeperVolumes)
        {
            numSpawns += sleeperVolume.numSpawned;

            if(RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes volume.numSpawned: " + sleeperVolume.numSpawned.ToString());

            if (!sleeperVolume.wasCleared)
            {
                byte difficultyTier = poiatPosition.prefab.DifficultyTier;
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes difficultyTier: " + difficultyTier.ToString());
                if (!shouldBypass)
                {
                    shouldActivate = true;
                }
                // Without a quest the multiplier is 1. For example, tier 3 with a scale entry of
                // 1.5 gives a count scale of 1.5.
                float num = (poiatPosition.LastQuestClass == null) ? 1f : poiatPosition.LastQuestClass.SpawnMultiplier;
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes num: " + num.ToString());
                // Tiers beyond the end of the scale table use the last entry, so a high tier
                // cannot index out of range.
                float _countScale = num * ((difficultyTier < SleeperVolume.difficultyTierScale.Length) ? SleeperVolume.difficultyTierScale[(int)difficultyTier] : SleeperVolume.difficultyTierScale[SleeperVolume.difficultyTierScale.Length - 1]);
                if (RebirthVariables.testPurge)
                {
                    Log.Out("RebirthUtilities-checkSleeperVolumes _countScale: " + _countScale.ToString());
                    Log.Out("RebirthUtilities-checkSleeperVolumes volume.spawnCountMin: " + sleeperVolume.spawnCountMin.ToString());
                    Log.Out("RebirthUtilities-checkSleeperVolumes volume.spawnCountMax: " + sleeperVolume.spawnCountMax.ToString());
                    Log.Out("RebirthUtilities-checkSleeperVolumes volume.spawnPointList.Count: " + sleeperVolume.spawnPointList.Count.ToString());
                    Log.Out("RebirthUtilities-checkSleeperVolumes volume.Center: " + sleeperVolume.Center.ToString());
                }

                numVolumes++;
                if(sleeperVolume.numSpawned > 0)
                {
                    numCurrentSpawns += sleeperVolume.numSpawned;
                    if(RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes volume.numSpawned: " + sleeperVolume.numSpawned.ToString());
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes volume.wasCleared: " + sleeperVolume.wasCleared.ToString());
                }
                else
                {
                    // A volume that has not spawned anything yet still counts as one pending
                    // entity, so the displayed count does not read zero while volumes remain.
                    numCurrentSpawns++;
                }
            }
            else
            {
                clearedSleeperVolumeCount++;
            }
        }
        if(RebirthVariables.testPurge)
        {
            Log.Out("RebirthUtilities-checkSleeperVolumes shouldActivate: " + shouldActivate.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes COUNT numVolumes: " + numVolumes.ToString());
        }
        if (!sendToClient)
        {
            RebirthVariables.currentSleeperVolumeCount = numVolumes;
            RebirthVariables.currentPOITier = poiatPosition.prefab.DifficultyTier;
        }
        // The activatingSleeperVolumes flag stops a second activation coroutine from starting
        // while one is already running.
        if (shouldActivate && !RebirthVariables.activatingSleeperVolumes)
        {
            if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes F");
            GameManager Instance = GameManager.Instance;
            Instance.StartCoroutine(RebirthUtilities.activateSleeperVolumes(poiatPosition.sleeperVolumes, _playerTouched, poiatPosition.prefab.PrefabName, new Vector3(poiatPosition.boundingBoxPosition.x, poiatPosition.boundingBoxPosition.y, poiatPosition.boundingBoxPosition.z), poiatPosition.prefab.DifficultyTier));
        }
        if (numVolumes > maxSleeperVolumeCount)
        {
            if (!sendToClient)
            {
                RebirthVariables.maxSleeperVolumeCount = numVolumes;
            }
            else
            {
                // This only changes the local copy, which is then sent in the client package
                // below.
                maxSleeperVolumeCount = numVolumes;
            }
        }
        // Here the percentage is of volumes still uncleared, not of those cleared. For
        // example, 3 open volumes out of 12 gives 25.
        float currentSleeperVolumePerc = (float) numVolumes / (float) poiatPosition.prefab.SleeperVolumes.Count * 100;
        if (!sendToClient)
        {
            RebirthVariables.currentSleeperEntityCount = numCurrentSpawns;
            RebirthVariables.currentSleeperVolumePerc = currentSleeperVolumePerc;
            RebirthVariables.clearedSleeperVolumeCount = clearedSleeperVolumeCount;
            RebirthVariables.totalSleeperVolumeCount = totalSleeperVolumeCount;
        }
        if (RebirthVariables.testPurge)
        {
            Log.Out("RebirthUtilities-checkSleeperVolumes numVolumes: " + numVolumes.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes numCurrentSpawns: " + numCurrentSpawns.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes numSpawns: " + numSpawns.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes maxSleeperVolumeCount: " + maxSleeperVolumeCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes poiatPosition.sleeperVolumes.Count: " + poiatPosition.sleeperVolumes.Count.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.maxSleeperVolumeCount: " + RebirthVariables.maxSleeperVolumeCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.currentSleeperVolumePerc: " + RebirthVariables.currentSleeperVolumePerc.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.clearedSleeperVolumeCount: " + RebirthVariables.clearedSleeperVolumeCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.totalSleeperVolumeCount: " + RebirthVariables.totalSleeperVolumeCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.currentSleeperEntityCount: " + RebirthVariables.currentSleeperEntityCount.ToString());
            Log.Out("RebirthUtilities-checkSleeperVolumes RebirthVariables.currentSleeperVolumeCount: " + RebirthVariables.currentSleeperVolumeCount.ToString());
        }

        if (sendToClient)
        {
            if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 1, _playerTouched.entityId: " + _playerTouched.entityId.ToString());
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageUpdatePurgeDisplay>().Setup(poiatPosition.prefab.PrefabName, poiatPosition.boundingBoxPosition.x, poiatPosition.boundingBoxPosition.y, poiatPosition.boundingBoxPosition.z, numCurrentSpawns, numVolumes, maxSleeperVolumeCount, currentSleeperVolumePerc, clearedSleeperVolumeCount, totalSleeperVolumeCount, (int)poiatPosition.prefab.DifficultyTier), false, _playerTouched.entityId, -1, -1, null, 192);
        }

        // If nothing is left open and something has spawned, the POI is treated as cleared. If no
        // volumes ever spawned, it is not marked, even when all of them are cleared.
        if (numVolumes == 0 && numSpawns > 0)
        {
            Vector3 prefabLocation = new Vector3(poiatPosition.boundingBoxPosition.x, poiatPosition.boundingBoxPosition.y, poiatPosition.boundingBoxPosition.z);
            int totalKills = RebirthManager.GetTotalPurgeKills(poiatPosition.prefab.PrefabName,prefabLocation);
            var cleared = RebirthManager.IsPrefabCleared(poiatPosition.prefab.PrefabName, prefabLocation);
            if (RebirthVariables.testPurge)
            {
                Log.Out("RebirthUtilities-checkSleeperVolumes totalKills: " + totalKills.ToString());
                Log.Out("RebirthUtilities-checkSleeperVolumes isPrefabCleared: " + cleared.ToString());
            }
            if (totalKills >= 0 && !cleared)
            {
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes A1");
                if (sendToClient)
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 2");
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1, false), false, _playerTouched.entityId, -1, -1, null, 192);
                }
                else
                {
                    RebirthVariables.purgeDisplay = false;
                }

                if(RebirthVariables.testPurge) Log.Out($"RebirthUtilities-checkSleeperVolumes CLEARED POI: {poiatPosition.prefab.PrefabName} / Position: {poiatPosition.boundingBoxPosition} / Size: {poiatPosition.boundingBoxSize}");
                // A POI is not recorded as cleared while an activation pass is running, because
                // that pass may still wake volumes.
                if(!RebirthVariables.activatingSleeperVolumes)
                {
                    Dictionary<int, string> Players = new()
                    {
                        { _playerTouched.entityId, _playerTouched.entityName }
                    };
                    string biomeName = GetBiomeName(_playerTouched);
                    // A cleared POI is recorded only when a biome name is available, so clears
                    // made outside any biome are not saved.
                    if (biomeName != "")
                    {
                        RebirthManager.AddPrefab(poiatPosition.prefab.PrefabName, prefabLocation, new Vector3(poiatPosition.boundingBoxSize.x, poiatPosition.boundingBoxSize.y, poiatPosition.boundingBoxSize.z), poiatPosition.prefab.DifficultyTier, numSpawns, Players, biomeName);
                    }
                }
            }
            else
            {
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes B");
                if (sendToClient)
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 3");
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1, false), false, _playerTouched.entityId, -1, -1, null, 192);
                }
                else
                {
                    RebirthVariables.purgeDisplay = false;
                }
            }
        }
        else
        {
            if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes C");
            if (numVolumes > 0 && numSpawns > 0)
            {
                if (RebirthVariables.testPurge) Log.Out($"RebirthUtilities-checkSleeperVolumes NUM VOLUMES LEFT [{numVolumes}] / TOTAL ENTITIES [{numCurrentSpawns}]");
                if (sendToClient)
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 4");
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1,true), false, _playerTouched.entityId, -1, -1, null, 192);
                }
                else
                {
                    RebirthVariables.purgeDisplay = true;
                }
                var location = new Vector3(poiatPosition.boundingBoxPosition.x, poiatPosition.boundingBoxPosition.y, poiatPosition.boundingBoxPosition.z);
                // Discovery is recorded once per prefab and corner, and a spawn count of -1 is
                // passed when it is first discovered.
                if (!RebirthManager.IsPrefabDiscovered(poiatPosition.prefab.PrefabName, location))
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes PREFAB DISCOVERED");
                    Dictionary<int, string> Players = new()
                    {
                        { _playerTouched.entityId, _playerTouched.entityName }
                    };
                    if (_playerTouched.biomeStandingOn != null)
                    {
                        if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes ADD DISCOVERED PREFAB");
                        var biomeName = _playerTouched.biomeStandingOn.m_sBiomeName;
                        RebirthManager.AddDiscoveredPrefab(poiatPosition.prefab.PrefabName, location, new Vector3(poiatPosition.boundingBoxSize.x, poiatPosition.boundingBoxSize.y, poiatPosition.boundingBoxSize.z), poiatPosition.prefab.DifficultyTier, -1, Players, biomeName);
                    }
                }
            }
            else
            {
                if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes D");
                if (sendToClient)
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes SEND TO CLIENT 5");
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1, false), false, _playerTouched.entityId, -1, -1, null, 192);
                }
                else
                {
                    if (RebirthVariables.testPurge) Log.Out("RebirthUtilities-checkSleeperVolumes E");
                    RebirthVariables.purgeDisplay = false;
                }
            }
        }
        RebirthVariables.checkSleeperVolumes = false;
        yield break;
    }

    /// <summary>
    /// Wakes sleeper volumes that have not spawned yet, but only once few enough volumes remain
    /// relative to the POI tier. It also sets activatingSleeperVolumes while it runs.
    /// </summary>
    public static IEnumerator activateSleeperVolumes(List<SleeperVolume> sleeperVolumes, EntityPlayer _playerTouched, string prefabName, Vector3 position, int currentPOITier)
    {
        RebirthVariables.activatingSleeperVolumes = true;
        // The max volume count resets whenever the player moves to a different prefab name, so the
        // peak from the last POI does not carry over.
        if (RebirthVariables.currentPrefab != prefabName)
        {
            RebirthVariables.maxSleeperVolumeCount = 0;
            RebirthVariables.currentPrefab = prefabName;
        }
        int numSpawns = 0;
        int numVolumes = 0;
        int clearedSleeperVolumeCount = 0;
        int totalSleeperVolumeCount = sleeperVolumes.Count;

        int numVolume = 0;
        foreach (var sleeperVolume in sleeperVolumes)
        {
            numVolume++;
            if (!sleeperVolume.wasCleared)
            {
                numVolumes++;
            }
            else
            {
                clearedSleeperVolumeCount++;
            }
        }

        numVolume = 0;
        foreach (var sleeperVolume in sleeperVolumes)
        {
            numVolume++;
            numSpawns += sleeperVolume.numSpawned;
            if (!sleeperVolume.isSpawned)
            {
                bool proceed = false;
                // Activation needs at least one cleared volume and at most tier plus 1 uncleared
                // volumes. For example, tier 2 with 10 volumes and 7 cleared leaves 3 open, which
                // is not more than 3, so it proceeds.
                if (clearedSleeperVolumeCount > 0 && !(totalSleeperVolumeCount - clearedSleeperVolumeCount > currentPOITier + 1))
                {
                    // At tier 3 and above, the POI must also have more volumes than its tier
                    // number.
                    if (currentPOITier > 2 && totalSleeperVolumeCount > currentPOITier)
                    {
                        proceed = true;
                    }
                    else if (currentPOITier < 3)
                    {
                        proceed = true;
                    }
                }
                if(proceed)
                { 
                    sleeperVolume.UpdatePlayerTouched(_playerTouched.world, _playerTouched);
                }
            }
        }
        RebirthManager.UpdateDiscoveredPrefab(prefabName, position, 0);
        RebirthVariables.activatingSleeperVolumes = false;

        yield break;
    }

    public static void AddNewWaypoint(PrefabInstance _prefabInstance, EntityPlayer player, string iconName)
    {
        if (_prefabInstance == null)
            return;
        Waypoint waypoint1 = new Waypoint();
        // The waypoint is placed at the center of the bounding box.
        waypoint1.pos = World.worldToBlockPos((Vector3)(_prefabInstance.boundingBoxPosition + _prefabInstance.boundingBoxSize / 2));
        waypoint1.icon = iconName;
        waypoint1.name.Update(_prefabInstance.prefab.PrefabName, Platform.PlatformManager.MultiPlatform.User.PlatformUserId);
        waypoint1.ownerId = null;
        waypoint1.bIsAutoWaypoint = true;
        waypoint1.bUsingLocalizationId = true;
        NavObject navObject = NavObjectManager.Instance.RegisterNavObject("waypoint", (Vector3)waypoint1.pos, waypoint1.icon, true, null);
        navObject.UseOverrideColor = true;
        navObject.OverrideColor = Color.white;
        navObject.IsActive = true;
        navObject.name = waypoint1.name.Text;
        navObject.usingLocalizationId = true;
    }

    /// <summary>
    /// Player storage can always be looted. Any other container inside or at a trader area can be
    /// looted only when customLootTraderArea is set.
    /// </summary>
    public static bool CanBeLooted(Vector3i _blockPos, BlockValue _blockValue, int _cIdx)
    {
        bool flag = true;
        World world = GameManager.Instance.World;
        TileEntity te = world.GetTileEntity(_cIdx, _blockPos);
        if (te != null)
        {
            TileEntityLootContainer containerLootContainer = te as TileEntityLootContainer;

            if (containerLootContainer != null)
            {
                if (containerLootContainer.bPlayerStorage)
                {
                    return true;
                }
            }
        }
        bool flag2 = world.IsWithinTraderArea(_blockPos);
        if (flag2)
        {
            if (RebirthVariables.customLootTraderArea == false)
            {
                flag = false;
                return flag;
            }
        }
        else
        {
            TraderArea traderArea = world.GetTraderAreaAt(_blockPos);
            if (traderArea != null)
            {
                if (RebirthVariables.customLootTraderArea == false)
                {
                    flag = false;
                    return flag;
                }
            }
        }
        return flag;
    }

    public static void ChangeOption(string option, string value)
    {
        if (option.Trim().ToLower() == "hnp")
        {
            if (value.Trim().ToLower() == "true")
            {
                RebirthVariables.customHordeNight = true;
            }
            else if (value.Trim().ToLower() == "false")
            {
                RebirthVariables.customHordeNight = false;
            }
            // The blood-moon groups are rebuilt even when the value is neither true nor false,
            // which leaves the flag unchanged.
            BuildSpecificEntityGroups(ref RebirthUtilities.bloodMoonGroups, false, true);
        }
        else if (option.Trim().ToLower() == "turbo")
        {
            if (value.Trim().ToLower() == "true")
            {
                RebirthVariables.customHordeNightTurbo = true;
            }
            else if (value.Trim().ToLower() == "false")
            {
                RebirthVariables.customHordeNightTurbo = false;
            }
            BuildSpecificEntityGroups(ref RebirthUtilities.bloodMoonGroups, false, true);
        }
        else if (option.Trim().ToLower() == "hnpmultiplier")
        {
            // A value that is not a number is ignored, and the groups are not rebuilt.
            if (int.TryParse(value, out int number))
            {
                RebirthVariables.HNPMultiplier = number;
                BuildSpecificEntityGroups(ref RebirthUtilities.bloodMoonGroups, false, true);
            }
        }
    }

    /// <summary>
    /// Returns the first range key that contains the stage, with both ends inclusive. Dictionary
    /// key order decides the result when ranges overlap. If no range matches, it throws.
    /// </summary>
    public static (int floor, int ceiling) GetGamestageFloorAndCeiling(int gameStage, Dictionary<(int, int), List<int>> group)
    {
        foreach (var range in group.Keys)
        {
            if (gameStage >= range.Item1 && gameStage <= range.Item2)
            {
                return range;
            }
        }
        throw new ArgumentException($"Game stage {gameStage} does not fall within any defined ranges.");
    }

    public static void RandomizeList<T>(List<T> list)
    {
        // Each call creates its own time-seeded Random, so calls made in quick succession can
        // produce the same order.
        System.Random rnd = new System.Random();
        int n = list.Count;
        // This is a Fisher-Yates shuffle, and it leaves a list of zero or one items unchanged.
        for (int i = n - 1; i > 0; i--)
        {
            int j = rnd.Next(0, i + 1);

            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// Adds exactly numEntities picks, drawn with replacement. An empty group or a count of zero
    /// adds nothing.
    /// </summary>
    public static void AddEntityToGroupFromCount2(List<int> entityGroup, ref List<int> entities, int numEntities = 0)
    {
        if (entityGroup.Count > 0)
        {
            for (int i = 0; i < numEntities; i++)
            {
                var entityIndex = GameManager.Instance.World.GetGameRandom().RandomRange(0, entityGroup.Count);
                entities.Add(entityGroup[entityIndex]);
            }
        }
    }

    public static void AddEntityToGroup2(List<int> entityGroup, ref List<int> entities, int iterations = 1, float randomValueCompare = 100f, bool bypassRandom = false, bool bypassTornados = false, bool log = false)
    {
        if (log) Log.Out("RebirthUtilities-AddEntityToGroup2 START, bypassRandom: " + bypassRandom.ToString());
        if (entityGroup.Count > 0)
        {
            if(log) Log.Out("RebirthUtilities-AddEntityToGroup2 entityGroup.Count: " + entityGroup.Count.ToString());
            for (int i = 0; i < iterations; i++)
            {
                if(log) Log.Out("RebirthUtilities-AddEntityToGroup2 i: " + i.ToString());
                foreach (var entityid in entityGroup)
                {
                    var tempRandomCompare = randomValueCompare;
                    // The value falls between 1 and 1000, so the chance is the compare value times
                    // 10 out of 1000. For example, 25 gives about a 25 percent chance.
                    var randomValue = GameManager.Instance.World.GetGameRandom().RandomRange(1, 1000);
                    if (log) Log.Out("RebirthUtilities-AddEntityToGroup2 randomValue: " + randomValue.ToString());
                    // Without bypassRandom, every entity uses the 25 compare. With bypassRandom,
                    // only tornado classes are cut to 25, and only when bypassTornados is clear.
                    if (!bypassRandom || (!bypassTornados && EntityClass.GetEntityClassName(entityid).ToLower().Contains("tornado")))
                    {
                        if (log) Log.Out("RebirthUtilities-AddEntityToGroup2 REDUCE COMPARE TO 25");
                        tempRandomCompare = 25f;
                    }

                    if (log) Log.Out("RebirthUtilities-AddEntityToGroup2 randomValueCompare * 10: " + (randomValueCompare * 10).ToString());
                    if (randomValue <= (tempRandomCompare * 10))
                    {
                        if (log) Log.Out("RebirthUtilities-AddEntityToGroup2 ADD entity: " + EntityClass.GetEntityClassName(entityid));
                        entities.Add(entityid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The spawn pools by gamestage band, as BuildSpecificEntityGroups builds them: general spawns
    /// (sleepers), biome spawns (with biome, tornado, bandit and survivor entries) and blood-moon
    /// waves. Each band key (floor, ceiling) holds the entity class ids to draw from.
    /// </summary>
    public static Dictionary<(int, int), List<int>> generalGroups = new Dictionary<(int, int), List<int>>();
    public static Dictionary<(int, int), List<int>> biomeGroups = new Dictionary<(int, int), List<int>>();
    public static Dictionary<(int, int), List<int>> bloodMoonGroups = new Dictionary<(int, int), List<int>>();

    /// <summary>The classes that may join a horde night, as BuildHNPGroups finds them.</summary>
    public static List<HNPGroupRebirth> HNPGroups = new List<HNPGroupRebirth>();

    // The entity class ids BuildSpecificEntityGroups draws each band from, by kind and tier.
    public static List<int> sleepersLow = new List<int>(), sleepersLowMed = new List<int>(), sleepersMed = new List<int>(), sleepersHigh = new List<int>();
    public static List<int> sleepersFeralLow = new List<int>(), sleepersFeralMed = new List<int>(), sleepersFeralHigh = new List<int>(), sleepersRadiatedLow = new List<int>();
    public static List<int> sleepersRadiatedMed = new List<int>(), sleepersRadiatedHigh = new List<int>(), sleepersTaintedLow = new List<int>(), sleepersTaintedMed = new List<int>();
    public static List<int> sleepersTaintedHigh = new List<int>(), biomesLow = new List<int>(), biomesMed = new List<int>(), biomesHigh = new List<int>();
    public static List<int> biomesVeryHigh = new List<int>(), tornadosLow = new List<int>(), banditsLow = new List<int>(), banditsLowMed = new List<int>();
    public static List<int> banditsMed = new List<int>(), banditsMedHigh = new List<int>(), banditsHigh = new List<int>(), survivorsLow = new List<int>();
    public static List<int> survivorsLowMed = new List<int>(), survivorsMed = new List<int>(), survivorsMedHigh = new List<int>(), survivorsHigh = new List<int>();
    public static List<int> hordeNightLowLow = new List<int>(), hordeNightLowMed = new List<int>(), hordeNightLowHigh = new List<int>(), hordeNightMedLow = new List<int>();
    public static List<int> hordeNightMedMed = new List<int>(), hordeNightMedHigh = new List<int>(), hordeNightHighLow = new List<int>(), hordeNightHighMed = new List<int>();
    public static List<int> hordeNightHighHigh = new List<int>(), hordeNightVeryHighLow = new List<int>(), hordeNightVeryHighMed = new List<int>(), hordeNightVeryHighHigh = new List<int>();
    public static List<int> hordeNightPlusLow = new List<int>(), hordeNightPlusMed = new List<int>(), hordeNightPlusHigh = new List<int>(), hordeNightPlusVeryHigh = new List<int>();

    /// <summary>The classes (chance above 0) of the host's entity group of that name; none when the host lacks the group.</summary>
    public static List<int> GetGroupClasses(string groupName)
    {
        if (!EntityGroups.list.TryGetValue(groupName, out List<SEntityClassAndProb> group))
        {
            return new List<int>();
        }
        return group.Where(entry => entry.prob > 0f).Select(entry => entry.entityClassId).ToList();
    }

    /// <summary>
    /// Each game start (ModEvents.GameStartDone, after the host has loaded its entity classes and
    /// groups, and the options are read): every tier list above (the class's public static lists
    /// of class ids) takes the classes of the host's entity group of its name, then the general,
    /// biome and blood-moon pools are built from the tiers, and the horde night classes anew.
    /// </summary>
    public static void BuildSpawnGroups()
    {
        foreach (System.Reflection.FieldInfo tier in typeof(RebirthUtilities).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
        {
            if (tier.FieldType == typeof(List<int>))
            {
                tier.SetValue(null, GetGroupClasses(tier.Name));
            }
        }
        BuildSpecificEntityGroups(ref generalGroups);
        BuildSpecificEntityGroups(ref biomeGroups, true);
        BuildSpecificEntityGroups(ref bloodMoonGroups, false, true);
        HNPGroups.Clear();
        BuildHNPGroups();
    }

    // ---- Hires and companions (EntityNPCRebirth, EAIApproachAndAttackTargetSDX) ----

    /// <summary>The entity id of the entity's leader, from its $Leader cvar; 0 when it has none.</summary>
    public static float GetLeader(EntityAlive entity)
    {
        return entity.Buffs.GetCustomVar("$Leader");
    }

    /// <summary>
    /// True when the entity is someone's companion (it has a leader). The chase task that calls
    /// this charges the nearest player, its leader among them, so a true result keeps it idle and
    /// the companion's own orders decide whom it attacks.
    /// </summary>
    public static bool canAttack(EntityAlive entity)
    {
        return GetLeader(entity) > 0;
    }

    /// <summary>The player's primary class (the $ActiveClass_FR cvar) is the one with that id.</summary>
    public static bool IsPrimaryClass(EntityAlive player, float classID)
    {
        return player != null && player.Buffs.GetCustomVar("$ActiveClass_FR") == classID;
    }

    /// <summary>One of the entity's active buffs has a name containing the text (ZalroDexRage matches ZalroDexRage3).</summary>
    public static bool HasBuffLike(EntityAlive entity, string buffName)
    {
        foreach (BuffValue buff in entity.Buffs.ActiveBuffs)
        {
            if (buff.BuffName.Contains(buffName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The player's bedroll, where the player and its hires come back; Undef without one.</summary>
    public static SpawnPosition GetSpawnPoint(EntityPlayer player)
    {
        if (player == null || player.SpawnPoints.Count == 0)
        {
            return SpawnPosition.Undef;
        }
        return new SpawnPosition(player.SpawnPoints[0].ToVector3(), 0f);
    }

    /// <summary>
    /// The name an NPC had as someone's hire (its hire record), marked as a literal name so it is
    /// not looked up in the localization; "" for an NPC nobody hired, which draws from its class.
    /// </summary>
    public static string GetRandomName(EntityAlive entity)
    {
        foreach (RebirthManager.hireInfo hire in RebirthManager.playerHires)
        {
            if (hire.hireID == entity.entityId && !string.IsNullOrEmpty(hire.name))
            {
                return hire.name + "REBIRTHREBIRTH";
            }
        }
        return "";
    }

    /// <summary>
    /// The size of the magazine of the NPC's ranged weapon (its secondary action), with the
    /// effects of its level and buffs; 0 for an NPC without one.
    /// </summary>
    public static int GetNPCMagazineSize(EntityAlive entity)
    {
        ItemActionRanged ranged = entity.inventory.holdingItem.Actions[1] as ItemActionRanged;
        if (ranged == null)
        {
            return 0;
        }
        return (int)EffectManager.GetValue(PassiveEffects.MagazineSize, entity.inventory.holdingItemItemValue, ranged.BulletsPerMagazine, entity, null, default(FastTags<TagGroup.Global>), true, true, true, true, true);
    }

    /// <summary>
    /// Runs on the next frame, once the NPC's buffs are loaded: gives it the health staged in
    /// $tempHealth (by a load or by the item it was restored from), then clears the stage.
    /// </summary>
    public static IEnumerator adjustNPCStats(EntityAlive entity)
    {
        yield return null;
        float tempHealth = entity.Buffs.GetCustomVar("$tempHealth");
        if (tempHealth > 0f)
        {
            entity.Health = (int)tempHealth;
            entity.Buffs.CVars.Remove("$tempHealth");
        }
    }

    /// <summary>
    /// A hire's comeback after a fatal hit: it lies where it fell for a moment, then is moved to
    /// its respawn point with full health, where it waits for its leader.
    /// </summary>
    public static IEnumerator delayRespawn(EntityAlive entity, Vector3 spawnPosition, Vector3 spawnRotation)
    {
        yield return new WaitForSeconds(2f);
        if (entity == null || entity.world == null)
        {
            yield break;
        }
        entity.SetPosition(spawnPosition, true);
        entity.rotation = spawnRotation;
        entity.Health = entity.GetMaxHealth();
    }

    /// <summary>Turns the entity's colliders on or off (a hidden or teleporting NPC has none).</summary>
    public static void toggleCollisions(bool enable, EntityAlive entity)
    {
        if (entity.transform == null)
        {
            return;
        }
        foreach (Collider collider in entity.GetComponentsInChildren<Collider>())
        {
            collider.enabled = enable;
        }
    }

    /// <summary>Takes one of the item out of the entity's own container (its first stack of it).</summary>
    public static void takeFromEntityContainer(EntityAlive entity, string itemName)
    {
        RemoveContainerItems(new List<TileEntity> { entity.lootContainer }, 1, ItemClass.GetItem(itemName));
    }

    /// <summary>The containers hold at least count of the item between them.</summary>
    public static bool ContainersHaveItem(List<TileEntity> containers, int count, ItemValue itemValue)
    {
        int found = 0;
        foreach (TileEntity tileEntity in containers)
        {
            if (tileEntity is TileEntityLootContainer container)
            {
                found += ItemStack.CountIn(container.items, itemValue);
            }
        }
        return found >= count;
    }

    /// <summary>Takes count of the item out of the containers, from the first on.</summary>
    public static void RemoveContainerItems(List<TileEntity> containers, int count, ItemValue itemValue)
    {
        foreach (TileEntity tileEntity in containers)
        {
            if (count <= 0)
            {
                break;
            }
            if (tileEntity is TileEntityLootContainer container)
            {
                int taken = ItemStack.DecIn(container.items, itemValue, count);
                if (taken > 0)
                {
                    count -= taken;
                    container.setModified();
                }
            }
        }
    }

    /// <summary>
    /// True in the purge scenario, which plays without classes, crafting progression and
    /// traders, and with its own spawns.
    /// </summary>
    public static bool ScenarioSkip()
    {
        return RebirthVariables.customScenario == "purge";
    }

    /// <summary>True when the local player's active class ($ActiveClass_FR) has this class id.</summary>
    public static bool IsClassActive(float classID)
    {
        return IsPrimaryClass(GameManager.Instance.World.GetPrimaryPlayer(), classID);
    }

    /// <summary>
    /// Runs on the next frame after a class level change: hands the new class levels and
    /// progress constants to the player's cvars, which the class buffs and HUD read.
    /// </summary>
    public static IEnumerator UpdateActiveClasses(EntityAlive entity)
    {
        yield return null;
        RebirthVariables.RefreshConstants(entity as EntityPlayerLocal);
    }

    /// <summary>The name of the biome the player stands on; "" outside any biome.</summary>
    public static string GetBiomeName(EntityPlayer player)
    {
        if (player == null || player.biomeStandingOn == null)
        {
            return "";
        }
        return player.biomeStandingOn.m_sBiomeName;
    }

    /// <summary>A body part tag drawn at random from RebirthVariables.bodyTags.</summary>
    public static string GetRandomBodyTag()
    {
        return RebirthVariables.bodyTags[UnityEngine.Random.Range(0, RebirthVariables.bodyTags.Count)];
    }

    /// <summary>
    /// Whether an attack trigger (MinEventActionCheckAttackTrigger) may still give its buffs to
    /// the target: only to one that is there and alive.
    /// </summary>
    public static bool CanAttackExecute(EntityAlive target)
    {
        return target != null && !target.IsDead();
    }

    /// <summary>
    /// Takes the entity out of the world. The server removes it; a client asks the server
    /// (NetPackageDespawnEntityRebirth), which then removes it for everyone.
    /// </summary>
    public static void DespawnEntity(EntityAlive entity)
    {
        if (entity == null)
        {
            return;
        }
        if (!SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
        {
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageDespawnEntityRebirth>().Setup(entity.entityId));
            return;
        }
        // Despawned for good: it must not come back as a respawning hire.
        entity.bWillRespawn = false;
        GameManager.Instance.World.RemoveEntity(entity.entityId, EnumRemoveEntityReason.Despawned);
    }

    /// <summary>A tile entity window closed: nobody has the tile entity at that position open any more.</summary>
    public static void removeTileEntityAccess(Vector3i location)
    {
        RebirthVariables.accessedTileEntities.RemoveAll(access => access.location == location);
    }

    /// <summary>A player left: the tile entities they had open are free again.</summary>
    public static void removeTileEntityAccess(int playerId)
    {
        RebirthVariables.accessedTileEntities.RemoveAll(access => access.owner == playerId);
    }

    /// <summary>
    /// Opens the window group of a tile entity (NetPackageOpenTileEntityRebirth) on the player's
    /// screen, with its sound ("" for none). The tile entity must be there and the window group
    /// known to the player's UI; then the tile entity is marked as in use and the result is true.
    /// </summary>
    public static bool OpenTileWindow(EntityPlayerLocal player, TileEntity tileEntity, string windowGroup, string window, string sound)
    {
        LocalPlayerUI playerUI = LocalPlayerUI.GetUIForPlayer(player);
        if (tileEntity == null || playerUI == null || !playerUI.windowManager.HasWindow(windowGroup))
        {
            return false;
        }
        tileEntity.SetUserAccessing(true);
        playerUI.windowManager.Open(windowGroup, true);
        if (sound != "")
        {
            Audio.Manager.PlayInsidePlayerHead(sound);
        }
        return true;
    }

    /// <summary>
    /// Picking up a hired NPC, the server's part: the hire's record and its chunk observer go, and
    /// the owner's client is told (NetPackagePickUpNPCRebirth, CollectEntityClient). On a client it
    /// asks the server to do it.
    /// </summary>
    public static void CollectEntityServer(int entityId, int playerId)
    {
        if (!SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
        {
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackagePickUpNPCRebirth>().Setup(entityId, playerId));
            return;
        }
        RebirthManager.RemoveHire(entityId, true);
        SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackagePickUpNPCRebirth>().Setup(entityId, playerId), false, playerId);
    }

    /// <summary>Picking up a hired NPC, the owner's part: it is no longer one of the player's companions.</summary>
    public static void CollectEntityClient(int entityId, int playerId)
    {
        EntityPlayer player = GameManager.Instance.World.GetEntity(playerId) as EntityPlayer;
        EntityAlive entity = GameManager.Instance.World.GetEntity(entityId) as EntityAlive;
        if (player != null && entity != null)
        {
            player.Companions.Remove(entity);
        }
    }

    /// <summary>
    /// How many living enemies (zombies and enemy animals) are within rangeXZ blocks of the player
    /// across and rangeY up or down.
    /// </summary>
    public static int EnnemiesAround(EntityAlive player, int rangeXZ = 50, int rangeY = 50)
    {
        Bounds bounds = Around(player, rangeXZ, rangeY, rangeY);
        List<Entity> enemies = player.world.GetEntitiesInBounds(typeof(EntityEnemy), bounds, new List<Entity>());
        player.world.GetEntitiesInBounds(typeof(EntityEnemyAnimal), bounds, enemies);
        return enemies.FindAll(enemy => !((EntityAlive)enemy).IsDead()).Count;
    }

    /// <summary>
    /// The weather at a block, one world-wide weather: "wet" is the rain (0 to 1) as the mod
    /// forces it (MinEventActionChangeWeatherRebirth); 0 where it forces none, and for any other kind.
    /// </summary>
    public static float GetWeatherInfo(Vector3i blockPos, string info)
    {
        return info == "wet" ? Math.Max(0f, WeatherManager.forceRain) : 0f;
    }

    /// <summary>
    /// Shows again the hired NPCs hidden for a job ($FR_NPC_Hidden) that stand at the position
    /// (in its block): with parameter "mine" or "repair" only the ones on that job, with any other
    /// value every hidden one there.
    /// </summary>
    public static void UnhideNPC(string parameter, Vector3 position)
    {
        Vector3i block = World.worldToBlockPos(position);
        foreach (Entity entity in GameManager.Instance.World.Entities.list.ToArray())
        {
            if (entity is EntityNPCRebirth npc && npc.Buffs.GetCustomVar("$FR_NPC_Hidden") == 1f && World.worldToBlockPos(npc.position) == block
                && (parameter == "mine" ? npc.bMine : parameter == "repair" ? npc.bRepair : true))
            {
                npc.HideNPC(false);
            }
        }
    }

    /// <summary>The turn, in degrees about the vertical, of a block's rotation (0 to 3, a quarter turn each).</summary>
    public static float GetBlockAngle(byte rotation)
    {
        return (rotation & 3) * 90f;
    }

    /// <summary>
    /// Turns a vehicle block into its vehicle: a frame later the vehicle entity of className
    /// stands at the block's centre, turned by angle degrees, with the parts, health, fuel
    /// (gasPerc, a fraction of a full tank), oil, body durability and its maximum, owned by the
    /// player ownerID; the block is gone. An unknown class leaves the block as it is.
    /// </summary>
    public static IEnumerator SpawnVehicleCoroutine(Vector3i blockPos, ItemValue[] itemValues, float health, float gasPerc, float oilPerc, float bodyDurability, float maxBodyDurability, float angle, string className, int ownerID)
    {
        yield return null;
        int classID = EntityClass.FromString(className);
        if (classID == -1)
        {
            yield break;
        }
        World world = GameManager.Instance.World;
        EntityVehicle vehicle = EntityFactory.CreateEntity(classID, blockPos.ToVector3() + new Vector3(0.5f, 0f, 0.5f), new Vector3(0f, angle, 0f)) as EntityVehicle;
        if (vehicle == null)
        {
            yield break;
        }
        vehicle.owner = GameManager.Instance.GetPersistentPlayerList().GetPlayerDataFromEntityID(ownerID)?.UserIdentifier;
        vehicle.Health = (int)health;
        vehicle.GetVehicle().SetFuelLevel(gasPerc * vehicle.GetVehicle().GetMaxFuelLevel());
        if (vehicle is EntityVehicleRebirth rebirthVehicle)
        {
            rebirthVehicle.itemValues = itemValues;
            rebirthVehicle.OilPerc = oilPerc;
            rebirthVehicle.bodyDurability = bodyDurability;
            rebirthVehicle.baseBodyDurability = bodyDurability;
            rebirthVehicle.maxBodyDurability = maxBodyDurability;
        }
        world.SpawnEntityInWorld(vehicle);
        world.SetBlockRPC(blockPos, BlockValue.Air);
    }

    /// <summary>The id of the faction of that name (npcs.xml); 0, the entity's own faction, for an unknown name.</summary>
    public static int GetFactionID(string factionName)
    {
        Faction faction = FactionManager.Instance.GetFactionByName(factionName);
        return faction == null ? 0 : faction.ID;
    }

    /// <summary>
    /// The increase a DNA injection gives a genetic: it shrinks with the level the genetic has
    /// reached, the whole part of its progress. From level 0 or 1 the full increase, from level 4
    /// a quarter of it.
    /// </summary>
    public static float GetModifiedIncrease(float prevUnit, float increase)
    {
        return increase / Math.Max(1, (int)prevUnit);
    }

    /// <summary>
    /// Caps a genetic's progress at its maximum level (RebirthVariables.localGenetics): 10.7
    /// against 10 becomes 10, 9.9 stays.
    /// </summary>
    public static void GetMaxGeneticsProgression(ref float currUnit, string genetic)
    {
        currUnit = Math.Min(currUnit, RebirthVariables.localGenetics[genetic]);
    }

    /// <summary>
    /// Spawns a particle effect, with its sound, for everyone to see. It shows at the event's
    /// position, or, when impactPosition names a part of the entity's model (a bone such as
    /// "Head"), at that part. Without a particle name nothing shows.
    /// </summary>
    public static void InstantiateParticleEffect(string particleName, string impactPosition, string soundName, EntityAlive entity, Vector3 position)
    {
        if (string.IsNullOrEmpty(particleName))
        {
            return;
        }
        if (!ParticleEffect.IsAvailable(particleName))
        {
            ParticleEffect.LoadAsset(particleName);
        }
        if (!string.IsNullOrEmpty(impactPosition) && entity != null && entity.transform != null)
        {
            Transform part = GameUtils.FindDeepChild(entity.transform, impactPosition);
            if (part != null)
            {
                position = part.position;
            }
        }
        GameManager.Instance.SpawnParticleEffectServer(new ParticleEffect(particleName, position, Quaternion.identity, 1f, Color.white, soundName, null), entity == null ? -1 : entity.entityId);
    }

    /// <summary>Writes the entity's stats to the log: who it is, its health, its buffs and its cvars.</summary>
    public static void LogStats(EntityAlive entity)
    {
        Log.Out("RebirthUtilities-LogStats " + entity.EntityName + " (" + entity.entityId + ", " + EntityClass.GetEntityClassName(entity.entityClass) + ") health: " + entity.Health);
        foreach (BuffValue buff in entity.Buffs.ActiveBuffs)
        {
            Log.Out("RebirthUtilities-LogStats buff: " + buff.BuffName);
        }
        foreach (KeyValuePair<string, float> cvar in entity.Buffs.CVars)
        {
            Log.Out("RebirthUtilities-LogStats cvar " + cvar.Key + ": " + cvar.Value);
        }
    }

    /// <summary>
    /// Spawns spawnCount entities around the entity entityId (a player, an NPC, a quest's owner).
    /// spawnEntityClass is one entity class or a comma list: each entity draws one of the names
    /// at random, so a name listed twice comes twice as often. Each stands spawnPos blocks from
    /// the entity ("0": on its spot), in the direction spawnAngle (degrees; -1: a random one for
    /// each). A scale other than 1 sizes them ($StartScale), a spawnFaction of 0 or more is their
    /// $faction, spawnIsBoss 1 flags them as bosses ($varZalroDexBoss), aliveDays is how long they
    /// stay ($MaxDaysAlive), spawnLootOverride is their loot on death and spawnCustomParamStringKey
    /// a buff they get. A missing entity or an unknown class spawns nothing.
    /// </summary>
    public static void SpawnEntity(int entityId, string spawnEntityClass, int minSpawnDist, string spawnParam1, string spawnParam2, string spawnPos, string entityGroup, string entityIDType, string spawnHitMask, float scale, int spawnAngle, bool giveExp, bool attackPlayer, bool blankOut, int masterEntityID, int spawnFaction, string customParamKeyTypeValue, int aliveDays,
        int minSpawnCount = 0, int deludeChance = 40, int spawnCount = 1, int maxSpawnDist = 1, int spawnIsBoss = -1, int spawnIsBossPanic = -1, string spawnCustomParams = "", string spawnLootOverride = "", int spawnCustomParamValInt = 1, string spawnCustomParamStringVal = "", string spawnCustomParamStringKey = "", bool spawnParam3 = false, bool spawnParam4 = false)
    {
        World world = GameManager.Instance.World;
        Entity origin = world.GetEntity(entityId);
        if (origin == null || string.IsNullOrEmpty(spawnEntityClass))
        {
            return;
        }
        string[] classNames = spawnEntityClass.Split(',');
        float distance = string.IsNullOrEmpty(spawnPos) ? 0f : StringParsers.ParseFloat(spawnPos);
        for (int i = 0; i < spawnCount; i++)
        {
            int classID = EntityClass.FromString(classNames[world.GetGameRandom().RandomRange(classNames.Length)].Trim());
            if (classID == -1)
            {
                continue;
            }
            Vector3 position = AtAngle(origin.position, spawnAngle == -1 ? world.GetGameRandom().RandomRange(0f, 360f) : spawnAngle, distance);
            EntityAlive entity = EntityFactory.CreateEntity(classID, position) as EntityAlive;
            if (entity == null)
            {
                continue;
            }
            world.SpawnEntityInWorld(entity);
            if (scale != 1f)
            {
                entity.SetScale(scale);
                entity.Buffs.SetCustomVar("$StartScale", scale);
            }
            if (spawnFaction >= 0)
            {
                entity.Buffs.SetCustomVar("$faction", spawnFaction);
            }
            if (spawnIsBoss == 1)
            {
                entity.Buffs.SetCustomVar("$varZalroDexBoss", 1f);
            }
            if (aliveDays > 0)
            {
                entity.Buffs.SetCustomVar("$MaxDaysAlive", aliveDays);
            }
            if (!string.IsNullOrEmpty(spawnLootOverride))
            {
                entity.lootListOnDeath = spawnLootOverride;
            }
            if (!string.IsNullOrEmpty(spawnCustomParamStringKey))
            {
                entity.Buffs.AddBuff(spawnCustomParamStringKey, masterEntityID);
            }
        }
    }

    /// <summary>The point distance blocks from the position in the direction degrees (0 along z, 90 along x).</summary>
    static Vector3 AtAngle(Vector3 position, float degrees, float distance)
    {
        float angle = degrees * Mathf.Deg2Rad;
        return position + new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle)) * distance;
    }

    /// <summary>
    /// "take" on a block: after _takeDelay seconds the block goes and the player gets
    /// _numBlocks of its item (toolbelt, backpack, else at the player's feet). With _isReplacementItem the player gets the item named
    /// _replacementBlockName instead; otherwise a named replacement block is set where the
    /// taken one stood.
    /// </summary>
    public static void TakeItemWithTimer(WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player, float _takeDelay, ItemActionData _itemActionData, string _replacementBlockName, int _numBlocks, bool _isReplacementItem)
    {
        GameManager.Instance.StartCoroutine(TakeItemLater(_world, _cIdx, _blockPos, _blockValue, _player, _takeDelay, _replacementBlockName, _numBlocks, _isReplacementItem));
    }

    private static IEnumerator TakeItemLater(WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player, float _takeDelay, string _replacementBlockName, int _numBlocks, bool _isReplacementItem)
    {
        yield return new WaitForSeconds(_takeDelay);
        // Someone else took or changed the block while the timer ran.
        if (_world.GetBlock(_cIdx, _blockPos).type != _blockValue.type)
        {
            yield break;
        }
        string itemName = _isReplacementItem ? _replacementBlockName : _blockValue.Block.GetBlockName();
        BlockValue replacement = _isReplacementItem || _replacementBlockName == "" ? BlockValue.Air : Block.GetBlockValue(_replacementBlockName);
        _world.SetBlockRPC(_cIdx, _blockPos, replacement);
        addToPlayerInventory(ItemClass.GetItem(itemName), _player, _numBlocks);
    }

    /// <summary>True for an item tagged "melee" (given its tag names).</summary>
    public static bool isMeleeWeapon(List<string> tags)
    {
        return hasTag(tags, "melee");
    }

    /// <summary>
    /// The chance that the bonus an item carries (its "bonus" aura at its "level") triggers: the
    /// aura's base chance plus its chance per level times the level, where a melee weapon takes
    /// the aura's melee chance per level. A fraction, or in percent when asPercent. 0 for an
    /// item without a known aura.
    /// </summary>
    public static float GetBonusChance(ItemValue itemValue, bool isMeleeWeapon, bool asPercent)
    {
        string bonus = itemValue.GetMetadata("bonus") as string;
        if (bonus == null || !itemValue.HasMetadata("level") || !RebirthVariables.localAuras.TryGetValue(bonus, out auraData aura))
        {
            return 0f;
        }
        float perLevel = isMeleeWeapon ? aura.meleeChance : aura.chancePerLevel;
        float chance = aura.baseChancePerLevel + perLevel * (int)itemValue.GetMetadata("level");
        return asPercent ? chance * 100f : chance;
    }

    /// <summary>The value with the given number of decimals, with a point: 12.5f and 2 give "12.50".</summary>
    public static string FormatFloat(float value, int decimals)
    {
        return value.ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The whole number the text holds; -1 when it holds none (a console word such as "all").</summary>
    public static int ConvertStringToInt(string value)
    {
        return int.TryParse(value, out int result) ? result : -1;
    }

    /// <summary>
    /// The prefabs the mod leaves out of the world, by file name without extension: their data
    /// is not loaded (LoadPrefabDataPatch), so they are never placed.
    /// </summary>
    public static HashSet<string> ignoredPrefabs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public static bool IsPrefabIgnored(string path)
    {
        return ignoredPrefabs.Contains(System.IO.Path.GetFileName(path));
    }

    /// <summary>
    /// The category progress a crafting perk needs to stand at the given crafting level: the
    /// category level of the perk's highest tier at or below that level, 0 below its first tier.
    /// The perk is found in the given categories ignoring case; 0 when none of them holds it.
    /// </summary>
    static float GetCraftingCategoryValue(Dictionary<string, List<categoryCrafting>> categories, string perk, float craftingLevel)
    {
        craftingLevels reached = categories.Values.SelectMany(perks => perks).Where(crafting => crafting.craftingPerk.ToLower() == perk.ToLower())
            .SelectMany(crafting => crafting.levels).Where(level => level.craftingLevel <= craftingLevel).OrderBy(level => level.craftingLevel).LastOrDefault();
        return reached == null ? 0 : reached.categoryLevel;
    }

    public static float GetCraftingOtherCategoryValue(string perk, float craftingLevel)
    {
        return GetCraftingCategoryValue(RebirthVariables.localOtherCrafting, perk, craftingLevel);
    }

    public static float GetCraftingGeneticsCategoryValue(string perk, float craftingLevel)
    {
        return GetCraftingCategoryValue(RebirthVariables.localGeneticsCrafting, perk, craftingLevel);
    }

    public static float GetCraftingPerksCategoryValue(string perk, float craftingLevel)
    {
        return GetCraftingCategoryValue(RebirthVariables.localExpertiseCrafting, perk, craftingLevel);
    }

    /// <summary>
    /// The highest tier threshold of the category (over all its crafting perks) that the progress
    /// held, its net floor, has reached: where the bar toward the next tier starts. 0 before the
    /// first tier or for an unknown category.
    /// </summary>
    static float GetCategoryCeilingFromNetFloor(Dictionary<string, List<categoryCrafting>> categories, string category, float netFloor)
    {
        if (!categories.TryGetValue(category, out List<categoryCrafting> perks))
        {
            return 0;
        }
        return perks.SelectMany(crafting => crafting.levels).Select(level => level.categoryLevel).Where(level => level <= netFloor).DefaultIfEmpty(0).Max();
    }

    public static float GetOtherCategoryCeilingFromNetFloor(string category, float netFloor)
    {
        return GetCategoryCeilingFromNetFloor(RebirthVariables.localOtherCrafting, category, netFloor);
    }

    public static float GetGeneticsCategoryCeilingFromNetFloor(string category, float netFloor)
    {
        return GetCategoryCeilingFromNetFloor(RebirthVariables.localGeneticsCrafting, category, netFloor);
    }

    public static float GetExpertiseCategoryCeilingFromNetFloor(string category, float netFloor)
    {
        return GetCategoryCeilingFromNetFloor(RebirthVariables.localExpertiseCrafting, category, netFloor);
    }

    /// <summary>The class whose level the expertise follows (Technogeek for DeployableTurrets), "" for none.</summary>
    public static string GetClassFromPerk(string expertise)
    {
        foreach (KeyValuePair<string, string> classExpertise in RebirthVariables.localExpertiseLevelWithClass)
        {
            if (classExpertise.Value == expertise)
            {
                return classExpertise.Key;
            }
        }
        return "";
    }

    /// <summary>How far around the player, in blocks each way, quick stack looks for containers.</summary>
    public static int quickStackRange = 10;

    /// <summary>
    /// Quick stack: each stack of the player's backpack that a nearby container already holds goes
    /// there, whole, when it fits. The containers are the player-placed ones within quickStackRange
    /// that nobody has open and that are not locked against the player; with mine, only those the
    /// player owns. Runs where the containers are (single player, or the server for a client's
    /// NetPackageQuickStack); a remote player is told which of its backpack slots were emptied.
    /// </summary>
    public static void QuickStackOnClick(EntityPlayer player, bool mine)
    {
        PlatformUserIdentifierAbs playerId = GameManager.Instance.persistentPlayers.GetPlayerDataFromEntityID(player.entityId)?.UserIdentifier;
        foreach (TileEntityLootContainer container in GetContainersNear(player.world, player.position, quickStackRange))
        {
            ILockable lockable = container as ILockable;
            if (!container.bPlayerStorage || container.IsUserAccessing() || (lockable != null && lockable.IsLocked() && !lockable.IsUserAllowed(playerId)) || (mine && (lockable == null || !lockable.IsOwner(playerId))))
            {
                continue;
            }
            List<int> emptied = MoveItems(player.bag.GetSlots(), container.items, true);
            if (emptied.Count == 0)
            {
                continue;
            }
            container.setModified();
            if (!(player is EntityPlayerLocal))
            {
                foreach (int slot in emptied)
                {
                    ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageClearBagSlot>().Setup(player.entityId, slot), false, player.entityId);
                }
            }
        }
    }

    /// <summary>The loot containers whose blocks lie within range blocks of the position, each way.</summary>
    static List<TileEntityLootContainer> GetContainersNear(World world, Vector3 position, int range)
    {
        var containers = new List<TileEntityLootContainer>();
        Vector3i center = new Vector3i(position);
        for (int x = (center.x - range) >> 4; x <= (center.x + range) >> 4; x++)
        {
            for (int z = (center.z - range) >> 4; z <= (center.z + range) >> 4; z++)
            {
                if (!(world.GetChunkFromWorldPos(new Vector3i(x << 4, 0, z << 4)) is Chunk chunk))
                {
                    continue;
                }
                foreach (TileEntity tileEntity in chunk.GetTileEntities().list)
                {
                    Vector3i pos = tileEntity.ToWorldPos();
                    if (tileEntity is TileEntityLootContainer container && Math.Abs(pos.x - center.x) <= range && Math.Abs(pos.y - center.y) <= range && Math.Abs(pos.z - center.z) <= range)
                    {
                        containers.Add(container);
                    }
                }
            }
        }
        return containers;
    }

    /// <summary>
    /// Moves the stacks of from into to: onto to's stacks of the same item up to a full stack, then
    /// into its free slots; a slot of from that empties becomes an empty stack. With onlyHeld (quick
    /// stack), only items to already holds move, and only stacks that fit whole. Returns the slots
    /// of from that were emptied.
    /// </summary>
    static List<int> MoveItems(ItemStack[] from, ItemStack[] to, bool onlyHeld)
    {
        var emptied = new List<int>();
        for (int i = 0; i < from.Length; i++)
        {
            ItemStack stack = from[i];
            if (stack.IsEmpty())
            {
                continue;
            }
            int max = stack.itemValue.ItemClass.Stacknumber.Value;
            if (onlyHeld)
            {
                int room = 0;
                bool held = false;
                foreach (ItemStack slot in to)
                {
                    bool same = !slot.IsEmpty() && slot.itemValue.type == stack.itemValue.type;
                    held |= same;
                    room += slot.IsEmpty() ? max : same ? Math.Max(0, max - slot.count) : 0;
                }
                if (!held || room < stack.count)
                {
                    continue;
                }
            }
            // The same items' stacks are topped up first, then free slots are taken.
            for (int pass = 0; pass < 2 && stack.count > 0; pass++)
            {
                for (int j = 0; j < to.Length && stack.count > 0; j++)
                {
                    bool free = to[j].IsEmpty();
                    if (pass == 0 ? free || to[j].itemValue.type != stack.itemValue.type : !free)
                    {
                        continue;
                    }
                    if (free)
                    {
                        to[j] = new ItemStack(stack.itemValue.Clone(), 0);
                    }
                    int move = Math.Min(Math.Max(0, max - to[j].count), stack.count);
                    to[j].count += move;
                    stack.count -= move;
                }
            }
            if (stack.count == 0)
            {
                from[i] = ItemStack.Empty.Clone();
                emptied.Add(i);
            }
        }
        return emptied;
    }

    /// <summary>Moves the backpack's items into each storage in turn (down), or each storage's items into the backpack (up).</summary>
    static void Dump(EntityPlayerLocal player, IEnumerable<ItemStack[]> storages, bool down)
    {
        foreach (ItemStack[] storage in storages)
        {
            if (down)
            {
                MoveItems(player.bag.GetSlots(), storage, false);
            }
            else
            {
                MoveItems(storage, player.bag.GetSlots(), false);
            }
        }
    }

    /// <summary>The box around the entity, side blocks each way horizontally, below and above it vertically.</summary>
    static Bounds Around(Entity entity, float side, float below, float above)
    {
        Vector3 pos = entity.position;
        return BoundsUtils.BoundsForMinMax(pos.x - side, pos.y - below, pos.z - side, pos.x + side, pos.y + above, pos.z + side);
    }

    /// <summary>The vehicles the player owns within 50 blocks around, 50 below and 30 above (where the backpack offers them).</summary>
    static List<EntityVehicle> GetOwnedVehiclesNear(EntityPlayer player)
    {
        return player.world.GetEntitiesInBounds(typeof(EntityVehicleRebirth), Around(player, 50, 50, 30), new List<Entity>()).Cast<EntityVehicle>()
            .Where(vehicle => GameManager.Instance.persistentPlayers.GetPlayerData(vehicle.GetOwner())?.EntityId == player.entityId).ToList();
    }

    /// <summary>
    /// Moves the backpack into the storage of the vehicles the player owns nearby (down), or their
    /// storage into the backpack (up). In multiplayer each vehicle's storage then goes to the
    /// server (NetPackageVehicleUpdateBag).
    /// </summary>
    static void DumpVehicle(EntityPlayerLocal player, bool isMultiplayer, bool down)
    {
        foreach (EntityVehicle vehicle in GetOwnedVehiclesNear(player))
        {
            Dump(player, new[] { vehicle.bag.GetSlots() }, down);
            if (isMultiplayer)
            {
                ConnectionManager.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageVehicleUpdateBag>().Setup(vehicle.entityId, vehicle.bag.GetSlots()));
            }
        }
    }

    public static void DumpVehicleDown(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpVehicle(player, isMultiplayer, true);
    }

    public static void DumpVehicleUp(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpVehicle(player, isMultiplayer, false);
    }

    /// <summary>
    /// Moves the backpack into the packs (loot containers) of the given followers or drones (down),
    /// or their packs into the backpack (up). In multiplayer the packs are marked changed, to be
    /// sent on.
    /// </summary>
    static void DumpCarriers(EntityPlayerLocal player, IEnumerable<Entity> carriers, bool isMultiplayer, bool down)
    {
        List<TileEntityLootContainer> packs = carriers.Where(carrier => carrier.lootContainer != null).Select(carrier => carrier.lootContainer).ToList();
        Dump(player, packs.Select(pack => pack.items), down);
        if (isMultiplayer)
        {
            packs.ForEach(pack => pack.setModified());
        }
    }

    /// <summary>
    /// The NPCs the player leads within 30 blocks that carry a pack: shown (not hidden or
    /// respawning) and not tagged noinventory, as the backpack offers them.
    /// </summary>
    static IEnumerable<Entity> GetFollowersNear(EntityPlayer player)
    {
        return player.world.GetEntitiesInBounds(typeof(EntityNPCRebirth), Around(player, 30, 30, 30), new List<Entity>()).Cast<EntityNPCRebirth>()
            .Where(follower => follower.LeaderUtils.Owner == player && follower.Buffs.GetCustomVar("$FR_NPC_Hidden") == 0 && follower.Buffs.GetCustomVar("$FR_NPC_Respawn") == 0 && !follower.HasAnyTags(FastTags<TagGroup.Global>.Parse("noinventory")));
    }

    public static void DumpFollowerDown(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpCarriers(player, GetFollowersNear(player), isMultiplayer, true);
    }

    public static void DumpFollowerUp(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpCarriers(player, GetFollowersNear(player), isMultiplayer, false);
    }

    /// <summary>The player's drones that are loaded in the world, wherever they are.</summary>
    static IEnumerable<Entity> GetOwnedDrones(EntityPlayer player)
    {
        return player.GetOwnedEntities().Select(owned => GameManager.Instance.World.GetEntity(owned.entityId)).OfType<EntityDrone>();
    }

    public static void DumpDroneDown(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpCarriers(player, GetOwnedDrones(player), isMultiplayer, true);
    }

    public static void DumpDroneUp(EntityPlayerLocal player, bool isMultiplayer)
    {
        DumpCarriers(player, GetOwnedDrones(player), isMultiplayer, false);
    }

    /// <summary>How many of the item the player carries, in the toolbelt and the backpack.</summary>
    public static int numItems(ItemValue itemValue, EntityAlive player)
    {
        return player.inventory.GetItemCount(itemValue) + player.bag.GetItemCount(itemValue);
    }

    public static bool hasItem(ItemValue itemValue, EntityAlive player)
    {
        return numItems(itemValue, player) > 0;
    }

    /// <summary>Takes count of the named item from the player: the toolbelt first, then the backpack.</summary>
    public static void useInventoryBagItem(EntityAlive player, string itemName, int count)
    {
        ItemValue itemValue = ItemClass.GetItem(itemName);
        int taken = player.inventory.DecItem(itemValue, count);
        player.bag.DecItem(itemValue, count - taken);
    }

    /// <summary>Gives the item to the player's backpack; what does not fit drops at the player's feet. See GiveItem.</summary>
    public static void addToPlayerBag(ItemValue itemValue, EntityAlive player, int numItems = 1, string sound = "", int numQuality = 1, bool fixedQuality = false, int quality = -1)
    {
        GiveItem(itemValue, player, false, numItems, sound, numQuality, fixedQuality, quality);
    }

    /// <summary>Gives the item to the player's toolbelt, else the backpack; what fits in neither drops at the player's feet. See GiveItem.</summary>
    public static void addToPlayerInventory(ItemValue itemValue, EntityAlive player, int numItems = 1, string sound = "", int numQuality = 1, bool fixedQuality = false, int quality = -1)
    {
        GiveItem(itemValue, player, true, numItems, sound, numQuality, fixedQuality, quality);
    }

    /// <summary>
    /// Gives numItems of the item (a single one for an item with quality, which stacks to one).
    /// An item with quality gets numQuality when above 0, or quality with fixedQuality (the
    /// starter tools: 1 for the first tier, 2 for the next). The sound, when named, plays once
    /// the item is given.
    /// </summary>
    private static void GiveItem(ItemValue itemValue, EntityAlive player, bool toolbeltFirst, int numItems, string sound, int numQuality, bool fixedQuality, int quality)
    {
        ItemStack itemStack = new ItemStack(itemValue.Clone(), itemValue.HasQuality ? 1 : numItems);
        int givenQuality = fixedQuality ? quality : numQuality;
        if (itemValue.HasQuality && givenQuality > 0)
        {
            itemStack.itemValue.Quality = (ushort)givenQuality;
        }
        if (!(toolbeltFirst && player.inventory.AddItem(itemStack)) && !player.bag.AddItem(itemStack))
        {
            GameManager.Instance.ItemDropServer(itemStack, player.GetPosition(), Vector3.zero, player.entityId);
        }
        if (sound != "")
        {
            Audio.Manager.PlayInsidePlayerHead(sound, player.entityId);
        }
    }

    /// <summary>True when the tag names hold the tag.</summary>
    public static bool hasTag(List<string> tags, string tag)
    {
        return tags.Contains(tag);
    }

    /// <summary>
    /// The perk's level as the player has it now: its calculated level (with buffs and items)
    /// plus the "level" of each worn armor piece whose bonus (active 2) is this perk, as quest
    /// rewards give them.
    /// </summary>
    public static float GetCalculatedLevel(EntityAlive player, ProgressionValue progressionValue)
    {
        if (progressionValue == null)
        {
            return 0f;
        }
        float level = progressionValue.calculatedLevel;
        foreach (ItemValue item in player.equipment.GetItems())
        {
            if (item != null && item.GetMetadata("bonus") as string == progressionValue.Name && item.GetMetadata("active") is int active && active == 2 && item.GetMetadata("level") is int bonusLevel)
            {
                level += bonusLevel;
            }
        }
        return level;
    }

    /// <summary>
    /// The blocks players may still place and pick up in a protected trader area (the trader
    /// area protection lets them through), by block or item name: the temporary defense block,
    /// which clears itself (BlockTempBlockRebirth), and its billboard.
    /// </summary>
    public static HashSet<string> traderAllowedBlocks = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ZalroDexTemporaryDefenseBlock", "ZalroDexTemporaryDefenseBlock:billboard" };

    public static bool IsBlockTraderAllowed(string blockName)
    {
        return blockName != null && traderAllowedBlocks.Contains(blockName);
    }

    /// <summary>The level the player bought in the named perk (or skill); 0 when it has none.</summary>
    public static float GetPerkLevel(EntityPlayer player, string perkName)
    {
        ProgressionValue progressionValue = player.Progression.GetProgressionValue(perkName);
        return progressionValue == null ? 0f : progressionValue.Level;
    }

    /// <summary>True on the day whose night brings the blood moon horde.</summary>
    public static bool IsHordeDay()
    {
        return GameUtils.WorldTimeToDays(GameManager.Instance.World.worldTime) == GameStats.GetInt(EnumGameStats.BloodMoonDay);
    }

    /// <summary>
    /// Compares one of the mod's options, a RebirthVariables field named with or without its
    /// "custom" prefix in any case, with a value. The comparisons are the dialog ones: "==" and
    /// "!=" for any option (text compared case-insensitively), "&gt;", "&gt;=", "LT" and "LTE" for
    /// numbers. An unknown option or comparison makes the option unavailable.
    /// </summary>
    public static bool IsOptionAvailable(string option, string comparison, string value)
    {
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase;
        System.Reflection.FieldInfo field = typeof(RebirthVariables).GetField(option.Trim(), flags) ?? typeof(RebirthVariables).GetField("custom" + option.Trim(), flags);
        if (field == null)
        {
            return false;
        }
        string current = Convert.ToString(field.GetValue(null), System.Globalization.CultureInfo.InvariantCulture);
        value = value.Trim();
        comparison = comparison.Trim();
        if (comparison == "==" || comparison == "!=")
        {
            return current.EqualsCaseInsensitive(value) == (comparison == "==");
        }
        if (!float.TryParse(current, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float optionValue) || !float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float number))
        {
            return false;
        }
        switch (comparison)
        {
            case ">": return optionValue > number;
            case ">=": return optionValue >= number;
            case "LT": return optionValue < number;
            case "LTE": return optionValue <= number;
        }
        return false;
    }

    /// <summary>
    /// Whether a quest's giver is one of the game's own traders. The mod's NPCs (EntityAliveV2)
    /// are not, and a quest without a giver (-1) has none; a giver that is not loaded is taken to
    /// be a trader, since only traders hand out quests with a giver.
    /// </summary>
    public static bool IsVanillaTrader(int questGiverID)
    {
        if (questGiverID == -1)
        {
            return false;
        }
        return !(GameManager.Instance.World.GetEntity(questGiverID) is EntityAliveV2);
    }

    /// <summary>
    /// Shows an NPC's inventory to the player the way the game shows a loot container: it is
    /// marked opened and in use, the player's UI holds it, and the loot window opens.
    /// </summary>
    public static void lootContainerOpened(TileEntityLootContainer lootContainer, LocalPlayerUI playerUI, int entityIdThatOpenedIt)
    {
        lootContainer.bTouched = true;
        lootContainer.SetUserAccessing(true);
        playerUI.xui.lootContainer = lootContainer;
        playerUI.windowManager.Open("looting", true, false, true);
    }

    /// <summary>The tier in an item's name ("gunHandgunT1Pistol" is 1); 0 for a name without one.</summary>
    public static int GetTier(ItemClass itemClass)
    {
        System.Text.RegularExpressions.Match tier = System.Text.RegularExpressions.Regex.Match(itemClass.Name, "T(\\d)");
        return tier.Success ? int.Parse(tier.Groups[1].Value) : 0;
    }

    /// <summary>The genetic whose blueprints ("geneticBlueprint" + name) pay for a weapon: Strength for melee, Dexterity for the rest.</summary>
    public static string GetBlueprint(ItemClass itemClass)
    {
        return isMeleeWeapon(itemClass.ItemTags.GetTagNames()) ? "Strength" : "Dexterity";
    }

    /// <summary>The time left ("mm:ss") of a period of tick seconds that started at Time.time check; "00:00" once over.</summary>
    public static string GetTimeRemainingMS(float tick, float check)
    {
        int seconds = Math.Max(0, (int)(tick - (Time.time - check)));
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Rolls the purge traders' weapon offers anew: randomWeaponOffers weapons drawn from the item
    /// classes tagged melee (not tools) or ranged (not ammo), each with an aura from
    /// RebirthVariables.weaponAura (type "aura") at the level of the player's trader tier, as quest
    /// rewards carry it; the buyer's purchase makes it active.
    /// </summary>
    public static void RefreshRandomWeapons(EntityPlayerLocal player)
    {
        var weapons = new List<RebirthVariables.RandomWeapon>();
        foreach (ItemClass itemClass in ItemClass.list)
        {
            List<string> tags = itemClass == null ? new List<string>() : itemClass.ItemTags.GetTagNames();
            if (isMeleeWeapon(tags) && !tags.Contains("tool"))
            {
                weapons.Add(new RebirthVariables.RandomWeapon(new ItemValue(itemClass.Id), RebirthVariables.WeaponType.Melee));
            }
            else if (tags.Contains("ranged") && !tags.Contains("ammo"))
            {
                weapons.Add(new RebirthVariables.RandomWeapon(new ItemValue(itemClass.Id), RebirthVariables.WeaponType.Ranged));
            }
        }
        RebirthVariables.randomWeapons.Clear();
        for (int i = 0; i < randomWeaponOffers && weapons.Count > 0; i++)
        {
            RebirthVariables.RandomWeapon pick = weapons[UnityEngine.Random.Range(0, weapons.Count)];
            ItemValue weapon = pick.Weapon.Clone();
            string aura = RebirthVariables.weaponAura.Count > 0 ? RebirthVariables.weaponAura[UnityEngine.Random.Range(0, RebirthVariables.weaponAura.Count)] : "";
            weapon.SetMetadata("bonus", aura, TypedMetadataValue.TypeTag.String);
            weapon.SetMetadata("type", "aura", TypedMetadataValue.TypeTag.String);
            weapon.SetMetadata("level", player.QuestJournal.GetCurrentFactionTier(1), TypedMetadataValue.TypeTag.Integer);
            RebirthVariables.randomWeapons.Add(new RebirthVariables.RandomWeapon(weapon, pick.Type));
        }
        RebirthVariables.randomWeaponInitiated = true;
    }

    /// <summary>How many weapons the purge traders offer at once.</summary>
    public static int randomWeaponOffers = 5;

    /// <summary>After the delay, shows the player the localized message on the HUD.</summary>
    public static IEnumerator messageHUD(EntityPlayerLocal player, float delay, string message)
    {
        yield return new WaitForSeconds(delay);
        GameManager.ShowTooltip(player, Localization.Get(message));
    }

    /// <summary>
    /// True during the blood moon horde: from 22:00 on the blood moon day until dawn of the next
    /// day (22:00 less the server's hours of daylight, 4:00 with 18 of them). Without a blood
    /// moon day (0: blood moons off) never.
    /// </summary>
    public static bool IsHordeNight()
    {
        ulong worldTime = GameManager.Instance.World.worldTime;
        int day = GameUtils.WorldTimeToDays(worldTime);
        int hour = GameUtils.WorldTimeToElements(worldTime).Hours;
        int bloodMoonDay = GameStats.GetInt(EnumGameStats.BloodMoonDay);
        return bloodMoonDay > 0 && ((day == bloodMoonDay && hour >= 22) || (day == bloodMoonDay + 1 && hour < 22 - RebirthVariables.DayLightLength));
    }

    /// <summary>
    /// True when the source may attack the target by their standing: both exist, neither is the
    /// other's leader ($Leader), they do not follow the same leader, and they belong to different
    /// factions. Hires thus never turn on their leader or on each other, and an NPC of the players'
    /// own faction is friendly. With debug the outcome is logged, with showDetails the factions too.
    /// </summary>
    public static bool VerifyFactionStanding(EntityAlive source, EntityAlive target, bool debug, bool showDetails = false)
    {
        bool hostile = false;
        if (source != null && target != null && source != target)
        {
            float sourceLeader = GetLeader(source);
            float targetLeader = GetLeader(target);
            bool companions = sourceLeader == target.entityId || targetLeader == source.entityId || (sourceLeader > 0 && sourceLeader == targetLeader);
            hostile = !companions && source.factionId != target.factionId;
        }
        if (debug)
        {
            Log.Out("RebirthUtilities-VerifyFactionStanding hostile: " + hostile + (showDetails && source != null && target != null ? " factions: " + source.factionId + "/" + target.factionId : ""));
        }
        return hostile;
    }

    /// <summary>
    /// The items a recipe gives besides its own, for one craft: its item's "OutputItems"
    /// property, names comma separated, each with an optional ":count" (an empty jar back,
    /// scraps). They go to the output slots (what does not fit is lost), or with toPlayer to
    /// the player's inventory (dropped at the player's feet when full).
    /// </summary>
    public static void AddOutputItems(Recipe recipe, ItemStack[] output, bool toPlayer, EntityPlayerLocal player)
    {
        string outputItems = recipe.GetOutputItemClass().Properties.GetString("OutputItems");
        foreach (string entry in outputItems.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = entry.Split(':');
            ItemValue itemValue = ItemClass.GetItem(parts[0].Trim());
            int count = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            if (toPlayer)
            {
                addToPlayerInventory(itemValue, player, count);
            }
            else
            {
                ItemStack.AddToItemStackArray(output, new ItemStack(itemValue, count));
            }
        }
    }

    /// <summary>
    /// The same check by faction names (the "Faction" properties): the source may fight the
    /// target when they name different factions, in any case; two missing names ("") match.
    /// </summary>
    public static bool VerifyFactionStandingDetails(string sourceFaction, string targetFaction, bool log)
    {
        bool hostile = !string.Equals(sourceFaction, targetFaction, StringComparison.OrdinalIgnoreCase);
        if (log)
        {
            Log.Out("RebirthUtilities-VerifyFactionStandingDetails " + sourceFaction + " / " + targetFaction + ": " + hostile);
        }
        return hostile;
    }

    /// <summary>
    /// Hands out one finished item of a crafting queue slot (XUiC_RecipeStack) to the player who
    /// crafts: a repair gives back the repaired item with amountToRepair of its uses restored,
    /// a craft the item made at the output quality, recipe count of it (one of an item with
    /// quality). Toolbelt first, then backpack; when neither has room nothing is given,
    /// isInventoryFull is set and the result is false. The recipe's extra items (AddOutputItems)
    /// follow it, and the finish sound plays when the slot asks for one.
    /// </summary>
    public static bool outputStack(XUiC_RecipeStack recipeStack, Recipe recipe, ref ItemValue originalItem, ref ItemValue outputItemValue, int outputQuality, int startingEntityId, ref int amountToRepair, bool playSound, XUiWindowGroup windowGroup, int recipeCount,
        ref bool isCrafting, ref float craftingTimeLeft, float oneItemCraftTime, ref bool isInventoryFull, ref XUiController lockIcon, ref XUiController overlay, ref XUiController itemIcon, ref XUiController timer, ref XUiController count, ref XUiController cancel, bool isOver, XUiController background,
        float totalCraftTimeLeft)
    {
        if (recipe == null)
        {
            return false;
        }
        EntityPlayerLocal player = recipeStack.xui.playerUI.entityPlayer;
        bool isRepair = amountToRepair > 0 && originalItem != null && !originalItem.IsEmpty();
        ItemValue itemValue;
        if (isRepair)
        {
            itemValue = originalItem.Clone();
            itemValue.UseTimes = Math.Max(0f, itemValue.UseTimes - amountToRepair);
        }
        else
        {
            itemValue = outputItemValue != null ? outputItemValue.Clone() : new ItemValue(recipe.itemValueType);
            if (itemValue.HasQuality && outputQuality > 0)
            {
                itemValue.Quality = (ushort)outputQuality;
            }
        }
        ItemStack itemStack = new ItemStack(itemValue, itemValue.HasQuality ? 1 : recipe.count);
        isInventoryFull = !player.inventory.AddItem(itemStack) && !player.bag.AddItem(itemStack);
        if (isInventoryFull)
        {
            return false;
        }
        if (isRepair)
        {
            amountToRepair = 0;
            originalItem = ItemValue.None.Clone();
        }
        else
        {
            AddOutputItems(recipe, null, true, player);
        }
        if (playSound)
        {
            Audio.Manager.PlayInsidePlayerHead("craft_complete_item", player.entityId);
        }
        return true;
    }

    /// <summary>
    /// Calls a screamer to the position: one of the mod's screamers (the first entity class made
    /// as EntityZombieScreamerRebirth) spawns spawnDistance blocks from it in a random direction
    /// (0: on it) and goes to look at it. Nothing without such a class.
    /// </summary>
    public static void SpawnScreamer(Vector3 position, int spawnDistance)
    {
        foreach (KeyValuePair<int, EntityClass> entityClass in EntityClass.list.Dict)
        {
            if (entityClass.Value.classname == typeof(EntityZombieScreamerRebirth))
            {
                World world = GameManager.Instance.World;
                EntityAlive screamer = (EntityAlive)EntityFactory.CreateEntity(entityClass.Key, AtAngle(position, world.GetGameRandom().RandomRange(0f, 360f), spawnDistance));
                world.SpawnEntityInWorld(screamer);
                screamer.SetInvestigatePosition(position, 6000);
                return;
            }
        }
    }

    /// <summary>The name of the biome at a world position; "" where none lies.</summary>
    public static string GetBiomeName(Vector3i position)
    {
        BiomeDefinition biome = GameManager.Instance.World.ChunkCache.ChunkProvider.GetBiomeProvider().GetBiomeAt(position.x, position.z);
        return biome == null ? "" : biome.m_sBiomeName;
    }

    /// <summary>The biomes by rising danger: a biome's id is its place here, from 1; 0 for any other.</summary>
    public static List<string> biomesByDanger = new List<string> { "pine_forest", "burnt_forest", "desert", "snow", "wasteland" };

    public static int GetCurrentBiomeID(string biomeName)
    {
        return biomesByDanger.IndexOf(biomeName) + 1;
    }

    /// <summary>
    /// How much a prefab raises the gamestage it spawns for: a tenth of the gamestage for each
    /// difficulty tier and for each step of the biome past the forest (biome id above 1). A tier
    /// 2 prefab in the desert (id 3) at gamestage 20 adds 8.
    /// </summary>
    public static int AdjustGamestage(int gameStage, int tier, int biomeID)
    {
        return (int)(gameStage * 0.1f * (tier + Math.Max(0, biomeID - 1)));
    }

    /// <summary>
    /// In the scenario the spawns draw from the fixed (1, 1) band; this fills that band with the
    /// classes of the biome's hive, the entity group "hive_" + biome name. A biome without a hive
    /// leaves the band as it was.
    /// </summary>
    public static void SetHiveSpawnGroup(string biomeName)
    {
        if (!EntityGroups.list.ContainsKey("hive_" + biomeName))
        {
            return;
        }
        List<int> classes = GetGroupClasses("hive_" + biomeName);
        generalGroups[(1, 1)] = classes;
        biomeGroups[(1, 1)] = classes;
    }

    /// <summary>
    /// The hive day: in the scenario the blood moon day is the hive's, and its sky stays at
    /// midnight the whole day (SkyManager and WorldEnvironment patches).
    /// </summary>
    public static bool IsHiveDayActive()
    {
        return IsHordeDay();
    }

    // ---- The local player's periodic checks (OnUpdateLivePatch) ----

    /// <summary>
    /// Brings a fresh character of the purge scenario into the game once: while its $spawnedIn
    /// is 0 (camera off and control locked since it spawned), it is moved to a start point and
    /// released (camera, control and HUD back) and $spawnedIn becomes 1. randomSpawn takes a
    /// random spawn point of the world, else the player's bedroll; without either it stays
    /// where it is. Outside the scenario nothing happens.
    /// </summary>
    public static void MoveToSpawnPoint(EntityPlayerLocal player, bool randomSpawn)
    {
        if (!ScenarioSkip() || player.Buffs.GetCustomVar("$spawnedIn") != 0f)
        {
            return;
        }
        SpawnPosition spawn = randomSpawn ? GameManager.Instance.GetSpawnPointList().GetRandomSpawnPosition(player.world) : GetSpawnPoint(player);
        if (!spawn.IsUndef())
        {
            player.SetPosition(spawn.position);
        }
        player.Buffs.SetCustomVar("$spawnedIn", 1f);
        player.bIntroAnimActive = false;
        player.SetControllable(true);
        player.EnableCamera(true);
        player.PlayerUI.windowManager.ReEnableHUD();
    }

    /// <summary>
    /// How many POIs of the biome there are to purge: those of the world with sleeper volumes,
    /// not hidden from the UI, whose centre lies in the biome.
    /// </summary>
    public static int GetTotalSpawnedPrefab(string biome)
    {
        return GameManager.Instance.GetDynamicPrefabDecorator().GetDynamicPrefabs().Count(pi => pi.prefab.SleeperVolumes.Count > 0 && !pi.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("hideui")) && GetBiomeName(pi.boundingBoxPosition + new Vector3i(pi.boundingBoxSize.x / 2, 0, pi.boundingBoxSize.z / 2)) == biome);
    }

    /// <summary>The cleared POI count of the biome noted at the last purge check (0 before any).</summary>
    public static int GetPurgeBiome(string biome)
    {
        return RebirthVariables.purgeBiomes.TryGetValue(biome, out int cleared) ? cleared : 0;
    }

    public static void ChangePurgeBiome(string biome, int cleared)
    {
        RebirthVariables.purgeBiomes[biome] = cleared;
    }

    /// <summary>
    /// One frame on, checks the purge of the player's biome: once every POI of it is cleared
    /// the biome counts as purged, which the cvar "$PurgeBiomeCleared_" + biome marks (once), and,
    /// with notify, the player is told (tooltip ttPurgeBiomeCleared). The cleared count is the one
    /// noted at the last purge check (GetPurgeBiome).
    /// </summary>
    public static IEnumerator CheckPurgeProgress(EntityPlayerLocal player, bool notify)
    {
        yield return null;
        string biome = GetBiomeName(player);
        int total = GetTotalSpawnedPrefab(biome);
        string cvar = "$PurgeBiomeCleared_" + biome;
        if (biome == "" || total == 0 || GetPurgeBiome(biome) < total || player.Buffs.GetCustomVar(cvar) == 1f)
        {
            yield break;
        }
        player.Buffs.SetCustomVar(cvar, 1f);
        if (notify)
        {
            GameManager.ShowTooltip(player, Localization.Get("ttPurgeBiomeCleared"));
        }
    }

    /// <summary>
    /// The HUD's crafting slot follows the held item: its name, icon (its CustomIcon, else its
    /// name), quality and that quality's colour ("r,g,b,a"), and whether a recipe makes it. For a
    /// craftable item holdingItemPerc is how far the skill that unlocks it (its UnlockedBy
    /// progression) stands toward the skill's maximum (0 to 1), and holdingItemCraftIcon is "1"
    /// while crafting one now would give a better quality than the one held (the skill's level
    /// above it), else "0". Bare hands and items without quality clear the slot.
    /// </summary>
    public static void checkCraftingProgression(Inventory inventory, EntityPlayerLocal player)
    {
        ItemValue held = inventory.holdingItemItemValue;
        ItemClass itemClass = held.ItemClass;
        if (itemClass == null || !held.HasQuality)
        {
            RebirthVariables.holdingItem = "";
            RebirthVariables.holdingItemIcon = "";
            RebirthVariables.holdingItemCraftIcon = "0";
            RebirthVariables.holdingItemPerc = 0f;
            RebirthVariables.isCraftableItem = false;
            return;
        }
        RebirthVariables.holdingItem = itemClass.Name;
        RebirthVariables.holdingItemIcon = itemClass.Properties.Contains("CustomIcon") ? itemClass.Properties.GetString("CustomIcon") : itemClass.Name;
        RebirthVariables.holdingItemQuality = held.Quality;
        Color color = QualityInfo.GetTierColor(held.Quality);
        RebirthVariables.holdingItemColor = (int)(color.r * 255f) + "," + (int)(color.g * 255f) + "," + (int)(color.b * 255f) + ",255";
        RebirthVariables.isCraftableItem = CraftingManager.GetRecipe(itemClass.Name) != null;
        ProgressionValue skill = player.Progression.GetProgressionValue(itemClass.Properties.GetString("UnlockedBy"));
        bool skilled = RebirthVariables.isCraftableItem && skill != null && skill.ProgressionClass != null && skill.ProgressionClass.MaxLevel > 0;
        RebirthVariables.holdingItemPerc = skilled ? (float)skill.Level / skill.ProgressionClass.MaxLevel : 0f;
        RebirthVariables.holdingItemCraftIcon = skilled && skill.Level > held.Quality ? "1" : "0";
    }

    /// <summary>Inside a POI (any prefab GetPrefabAtPosition finds there): where the entity events look for the player.</summary>
    public static bool IsIndoors(EntityPlayerLocal player)
    {
        return GetPrefabAtPosition(player.position) != null;
    }

    /// <summary>With a quest in progress.</summary>
    public static bool IsQuesting(EntityPlayerLocal player)
    {
        return player.QuestJournal.quests.Exists(quest => quest.CurrentState == Quest.QuestState.InProgress);
    }

    /// <summary>Doing a POI job: a quest in progress whose rally marker was activated, with the player inside a POI.</summary>
    public static bool IsQuestingInPOI(EntityPlayerLocal player)
    {
        return player.QuestJournal.quests.Exists(quest => quest.CurrentState == Quest.QuestState.InProgress && quest.RallyMarkerActivated) && IsIndoors(player);
    }

    /// <summary>
    /// The player's class standing: the mean level of the classes it has levelled (their
    /// zalrodexatt progressions), 0 without any. The entity events pick their bandit group by it.
    /// </summary>
    public static float ClassLevels(EntityPlayerLocal player)
    {
        List<int> levels = RebirthVariables.localClasses.Keys.Select(className => player.Progression.GetProgressionValue("zalrodexatt" + className.ToLower())).Where(pv => pv != null && pv.Level > 0).Select(pv => pv.Level).ToList();
        return levels.Count == 0 ? 0f : (float)levels.Average();
    }

    /// <summary>While the player does a job in a POI, bandits come with a chance of 2 percent per difficulty tier at each check.</summary>
    public static bool WillPOIBanditEventTrigger(int difficultyTier)
    {
        return GameManager.Instance.World.GetGameRandom().RandomRange(100) < difficultyTier * 2;
    }

    /// <summary>The sound that tells the player a group of NPCs (bandits with their boss) arrives.</summary>
    public static void PlayCompanionSpawnSound(EntityPlayerLocal player)
    {
        Audio.Manager.PlayInsidePlayerHead("ZalroDexCompanionSpawn", player.entityId);
    }

    /// <summary>
    /// The entity classes of the spawn pool band that holds the level and match: copied (with
    /// their repeats, which weigh the draws), so the caller may change the list; none when no
    /// band holds the level.
    /// </summary>
    static List<int> GroupAtLevel(Dictionary<(int, int), List<int>> groups, int level, Func<EntityClass, bool> match)
    {
        foreach (KeyValuePair<(int, int), List<int>> band in groups)
        {
            if (level >= band.Key.Item1 && level <= band.Key.Item2)
            {
                return band.Value.Where(id => EntityClass.list.TryGetValue(id, out EntityClass ec) && match(ec)).ToList();
            }
        }
        return new List<int>();
    }

    static bool IsAnimalClass(EntityClass ec) => ec.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("animal"));

    static bool IsSupportClass(EntityClass ec) => ec.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("support"));

    static bool IsZombieAnimalClass(EntityClass ec) => ec.classname != null && typeof(EntityEnemyAnimal).IsAssignableFrom(ec.classname);

    /// <summary>The zombies for an event at the level: the general pool's band without animals.</summary>
    public static List<int> BuildEntityGroup(int level)
    {
        return GroupAtLevel(generalGroups, level, ec => !IsAnimalClass(ec));
    }

    /// <summary>The support zombies (tagged support) for an event at the level.</summary>
    public static List<int> BuildZombieSupportGroup(int level)
    {
        return GroupAtLevel(generalGroups, level, ec => !IsAnimalClass(ec) && IsSupportClass(ec));
    }

    /// <summary>The zombie animals of the biome pool's band for the level: the pick of a boss.</summary>
    public static List<int> BuildZombieAnimalBossGroup(int level)
    {
        return GroupAtLevel(biomeGroups, level, IsZombieAnimalClass);
    }

    /// <summary>The support zombie animals (tagged support) of the biome pool's band for the level.</summary>
    public static List<int> BuildZombieAnimalSupportGroup(int level)
    {
        return GroupAtLevel(biomeGroups, level, ec => IsZombieAnimalClass(ec) && IsSupportClass(ec));
    }

    /// <summary>The zombie animals of the biome pool's band for the level, support ones left out: the pack.</summary>
    public static List<int> BuildZombieAnimalGroup(int level)
    {
        return GroupAtLevel(biomeGroups, level, ec => IsZombieAnimalClass(ec) && !IsSupportClass(ec));
    }

    /// <summary>The entries without the support classes.</summary>
    public static List<int> RemoveZombieSupportEntries(List<int> entityClassIDs)
    {
        return entityClassIDs.Where(id => !EntityClass.list.TryGetValue(id, out EntityClass ec) || !IsSupportClass(ec)).ToList();
    }

    /// <summary>
    /// Up to count different classes drawn at random from the pool (repeats weigh the draw),
    /// none of those in exclude. Without aboveGroundAllowed animal classes are left out, so only
    /// an animal event draws animals.
    /// </summary>
    public static List<int> GetEntityListInt(List<int> entityClassIDs, int count, List<int> exclude, bool aboveGroundAllowed)
    {
        List<int> pool = entityClassIDs.Where(id => !exclude.Contains(id) && (aboveGroundAllowed || !EntityClass.list.TryGetValue(id, out EntityClass ec) || !IsAnimalClass(ec))).ToList();
        var picked = new List<int>();
        while (picked.Count < count && pool.Count > 0)
        {
            int id = pool[GameManager.Instance.World.GetGameRandom().RandomRange(pool.Count)];
            picked.Add(id);
            pool.RemoveAll(entry => entry == id);
        }
        return picked;
    }

    /// <summary>The names of GetEntityListInt's draw, as a comma list for SpawnEntity.</summary>
    public static string GetEntityList(List<int> entityClassIDs, int count, List<int> exclude)
    {
        return string.Join(",", GetEntityListInt(entityClassIDs, count, exclude, true).Select(EntityClass.GetEntityClassName));
    }

    /// <summary>
    /// The seconds before the next event may start: 900 less 3 per game stage (at least 300),
    /// times the frequency multiplier. Stage 100 at the normal 0.75: 600 * 0.75 = 450.
    /// </summary>
    public static int GetEventCooldown(int gamestage, float gamestageMultiplier)
    {
        return (int)(Math.Max(300, 900 - gamestage * 3) * gamestageMultiplier);
    }

    /// <summary>The first whole number written in the text ("baseSpawnGS45" gives 45); throws when it holds none.</summary>
    public static int GetIntegerFromString(string text)
    {
        return int.Parse(System.Text.RegularExpressions.Regex.Match(text, "\\d+").Value);
    }

    /// <summary>
    /// Experience in a weapon's expertise for a blow by a player on an entity. The weapon is
    /// weaponName when given, else heldItem, else what the player holds; its expertise is the one
    /// whose name is among the weapon's tags (Bows, Knives ...). A kill (eventType 1) adds a
    /// twentieth of a level to "$varZalroDex" + expertise + "PercUnit", any other blow a
    /// hundredth, a head shot twice that; ProcessAttribute then raises the expertise. The progress
    /// is kept on the player's own machine: for a remote player a server, with sendToClient, hands
    /// it to that player's client (NetPackageProcessDamageXP). The biome and the target go along.
    /// </summary>
    public static void ProcessDamageXP(string heldItem, int biomeID, bool isHeadShot, int playerEntityID, int targetEntityID, int eventType, bool sendToClient, string weaponName = "")
    {
        EntityPlayer player = GameManager.Instance.World.GetEntity(playerEntityID) as EntityPlayer;
        if (player == null)
        {
            return;
        }
        string weapon = weaponName != "" ? weaponName : heldItem != "" ? heldItem : player.inventory.holdingItem.GetItemName();
        if (!(player is EntityPlayerLocal))
        {
            if (sendToClient && ConnectionManager.Instance.IsServer)
            {
                ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageProcessDamageXP>().Setup(weapon, biomeID, isHeadShot, playerEntityID, targetEntityID, eventType), false, playerEntityID);
            }
            return;
        }
        List<string> tags = ItemClass.GetItemClass(weapon)?.ItemTags.GetTagNames() ?? new List<string>();
        string expertise = RebirthVariables.localExpertise.Keys.FirstOrDefault(name => tags.Exists(tag => tag.EqualsCaseInsensitive(name)));
        if (expertise == null)
        {
            return;
        }
        string cvar = "$varZalroDex" + expertise + "PercUnit";
        RebirthVariables.localVariables.TryGetValue(cvar, out float progress);
        progress += (eventType == 1 ? 0.05f : 0.01f) * (isHeadShot ? 2f : 1f);
        RebirthVariables.localVariables[cvar] = progress;
        player.Buffs.SetCustomVar(cvar, progress);
        ProcessAttribute(player, cvar);
    }

    /// <summary>
    /// Advances the achievements a kill by the local player counts for: the tags the killed
    /// entity's class lists in its "Achievements" property (comma separated, as ProcessAchievement
    /// takes them) that the player keeps progress for. The biome goes along with the kill.
    /// </summary>
    public static void ProcessCheckAchievements(int biomeID, EntityAlive killer, EntityAlive killed)
    {
        if (!(killer is EntityPlayerLocal) || killed?.EntityClass == null)
        {
            return;
        }
        foreach (string tag in killed.EntityClass.Properties.GetString("Achievements").Split(','))
        {
            if (RebirthVariables.localVariables.ContainsKey(tag.Trim()))
            {
                ProcessAchievement(killer, tag.Trim(), "");
            }
        }
    }
}
