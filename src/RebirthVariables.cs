using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;

public partial class RebirthVariables {
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class RandomWeapon {
        public ItemValue Weapon { get; set; }
        public WeaponType Type { get; set; }

        /// <summary>
        /// Pairs an item with whether it is used as a melee or a ranged weapon, so callers can pick
        /// handling by type without inspecting the item.
        /// </summary>
        public RandomWeapon(ItemValue weapon, WeaponType type) {
            Weapon = weapon;
            Type = type;
        }
    }

    public enum WeaponType {
        Melee,
        Ranged
    }
}

public partial class RebirthVariables {
    // The server's options, with the values a new game starts with. Percentages are kept as text
    // ("100" is 1.0) because their readers parse them.
    public static string customScenario = "none";
    public static string customBiomeSpawn = "default";
    public static string customRestrictHires = "perk";
    public static string customJumpstart = "none";
    public static string customQualityOfLife = "all";
    public static string customInfested = "default";
    public static string customTargetBarVisibility = "always";
    public static string customAuraRange = "default";
    public static string customEventsFrequency = "normal";
    public static string customEventsDifficulty = "normal";
    public static string customEntityEvents = "always";
    public static string customEventRestrictions = "always";
    public static string customWeatherFog = "normal";
    public static string customDemos = "always";
    public static string customKamikaze = "always";
    public static string customSeekers = "always";
    public static string customTornados = "always";
    public static string customDelayNPCSpawns = "gs10";
    public static string customGeneticsXPMultiplier = "100";
    public static string customRangedNPCAccuracyModifier = "100";
    public static string customGamestageMultiplier = "100";
    public static string customVehicleDensityMultiplier = "100";
    public static string customBanditSpawnMultiplier = "100";
    public static string customSurvivorSpawnMultiplier = "100";
    public static string customTornadosMultiplier = "100";
    public static string customWanderingHordeHerdProb = "10";
    public static int customWanderingHordeHerdDur = 5;
    public static int customJobsToNextTier = 10;
    public static int customMaxJobs = 3;
    public static int HNMultiplier = 1;
    public static int HNPMultiplier = 1;
    public static int DayLightLength = 18;
    public static bool customHordeNight = true;
    public static bool customHordeNightTurbo = false;
    public static bool customXRayDetection = false;
    public static bool customAdvancedFarming = true;
    public static bool customTraders = true;
    public static bool customRebirthWeather = true;
    public static bool customEventsNotification = true;
    public static bool customEventsBandits = true;
    public static bool customEventsNight = false;
    public static bool customEventsZombieAnimals = true;
    public static bool customOverrideOpacity = false;
    public static bool customRunToggle = false;
    public static bool customShiftToolbelt = false;
    public static bool customProtectTraderArea = true;
    public static bool customLootTraderArea = false;
    public static bool customDarkerNights = false;
    public static bool customAscension = true;
    public static bool customRebirth = true;
    public static bool customSkipSpawnConfirmation = false;

    // Fixed tuning values.
    public static float takeDelay = 15f;
    public static float repairWidth = 20f;
    public static float repairHeight = 10f;
    public static float playerLevelGamestageMultiplier = 1f;
    public static float hordeNightXPMultiplier = 1.5f;
    public static int purgeAirDropNumKills = 100;
    public static int purgeAirDropNumKillsIncrement = 10;
    public static int purgeAirDropNumKillsMax = 100;
    public static float randomWeaponUpdateTick = 1800f;
    public static int waypointIconRows = 5;
    public static int waypointIconWidth = 40;
    public static int waypointIconHeight = 30;
    public static bool disableFogOnFlight = true;
    public static bool logModelLayerCheck = false;
    public static bool testPurge = false;
    public static bool testPurge2 = false;
    public static bool testEvents = false;
    public static int testEventsCategory = 0;
    public static int testEventsType = 0;
    public static int testEventsPlayerLevel = 0;
    public static int testEventsClassLevel = 0;
    public static string navIconBossEvent = "rebirth_boss_event";
    public static string navIconBossEventNoHealth = "rebirth_boss_event_nohealth";
    public static string navIconBossEventNPC = "rebirth_boss_event_npc";
    public static string navIconBossEventNoHealthNPC = "rebirth_boss_event_npc_nohealth";
    public static string navIconSupportEvent = "rebirth_support_event";
    public static string navIconSupportEventNoHealth = "rebirth_support_event_nohealth";

    // Times (Time.time) of the last periodic checks.
    public static float auraCheck, biomeCheck, companionsCheck, craftingCheck, gamestageCheck, modelLayerCheck;
    public static float purgeProgressCheck, scenarioCheck, screamerCheck, variablesCheck, walkmanCheck, menuBackgroundCheck;
    public static float randomWeaponUpdateCheck;

    // The running game's state.
    public static bool randomWeaponInitiated = false;
    public static bool refreshRandomWeapons = false;
    public static List<RandomWeapon> randomWeapons = new List<RandomWeapon>();
    public static float cycleArea1 = 0f;
    public static float autoRun = 0f;
    public static bool noHit = false;
    public static string currentBiome = "";
    public static string currentPrefab = "";
    public static int gameStage = 0;
    public static int biomeGameStage = 0;
    public static int wanderingHordeGameStage = 0;
    public static int displayGamestage = 0;
    public static string displayGamestageLabel = "";
    public static int prefabDifficulty = 0;
    public static string holdingItem = "";
    public static string holdingItemIcon = "";
    public static string holdingItemCraftIcon = "";
    public static string holdingItemColor = "";
    public static float holdingItemPerc = 0f;
    public static int holdingItemQuality = 0;
    public static bool isCraftableItem = false;
    public static bool isHerd = false;
    public static bool forceHerd = false;
    public static bool isWHSpawned = false;
    public static bool stopWHSpawns = false;
    public static float herdStartTime = 0f;
    public static int herdDuration = 0;
    public static bool checkSleeperVolumes = false;
    public static bool activatingSleeperVolumes = false;
    public static int maxSleeperVolumeCount = 0;
    public static int currentSleeperEntityCount = 0;
    public static int currentSleeperVolumeCount = 0;
    public static float currentSleeperVolumePerc = 0f;
    public static int clearedSleeperVolumeCount = 0;
    public static int totalSleeperVolumeCount = 0;
    public static int currentPOITier = 0;
    public static bool purgeDisplay = false;
    public static float purgeDisplayPercentage = 0f;
    public static string purgeLabel = "";
    public static string purgePrefabName = "";
    public static Vector3 purgePrefabPosition = Vector3.zero;
    public static bool purgePrefabsLoaded = false;
    // The cleared POI count of each biome at the last purge check.
    public static Dictionary<string, int> purgeBiomes = new Dictionary<string, int>();
    public static bool skipSupplyDrops = false;
    public static List<Vector3> playerAirDrops = new List<Vector3>();
    public static List<TileEntityOwners> accessedTileEntities = new List<TileEntityOwners>();
    public static ChunkManager.ChunkObserver chunkObserver;
    public static GameObject cachedLocationGO;

    // Music: the menu playlist and the cassette player (-1 menu, 0 off, 1 playing; 2 skip, 3 stop,
    // 4 and 5 volume up and down are requests the music patch carries out).
    public static AudioSource audioSource;
    public static AudioClip[] audioClip;
    public static bool audioClipLoaded = false;
    public static int songIndex = -1;
    public static int musicMode = -1;
    public static float musicVolume = 1f;
    public static float currentVolume = 0f;
    public static float secondsToFadeIn = 1f;
    public static float secondsToFadeOut = 10f;
    public static MusicControlOption controlOption = MusicControlOption.FadeIn;

    // Tables. The roll in EntityNPCRebirth picks bodyTags[1..10]; index 0 is the head.
    public static List<string> bodyTags = new List<string> {
        "E_BP_Head", "E_BP_Body", "E_BP_Body", "E_BP_Body", "E_BP_LArm", "E_BP_RArm",
        "E_BP_LLeg", "E_BP_RLeg", "E_BP_Body", "E_BP_Body", "E_BP_Head"
    };
    // The auras a weapon reward can carry: all of localAuras, which are named after them.
    public static List<string> weaponAura = new List<string> { "Fire", "Shock", "Explosion", "Bleed" };
    public static Dictionary<string, float> localClasses = new Dictionary<string, float> {
        { "Hunter", 1 }, { "Thug", 2 }, { "Butcher", 3 }, { "Soldier", 4 }, { "Technogeek", 5 },
        { "Madman", 6 }, { "Builder", 7 }, { "Chef", 8 }, { "WitchDoctor", 9 }, { "Berserker", 10 }
    };
    // Every class goes up to level 10, as its expertise does.
    public static Dictionary<string, int> localClassProgressionMax = localClasses.Keys.ToDictionary(className => className, className => 10);
    // A class raises the perks of its melee and ranged expertise (its HUD slots 1 and 2) to half
    // its level; Berserker's rage already follows its level.
    public static Dictionary<string, List<classPerk>> localClassPerk = new Dictionary<string, string[]> {
        { "Hunter", new[] { "Spears", "Bows" } }, { "Thug", new[] { "Clubs", "Shotguns" } }, { "Butcher", new[] { "Swords", "AssaultRifles" } },
        { "Soldier", new[] { "Axes", "Machineguns" } }, { "Technogeek", new[] { "Batons", "Revolvers" } }, { "Madman", new[] { "Knuckles", "SubmachineGuns" } },
        { "Builder", new[] { "Hammers", "Pistols" } }, { "Chef", new[] { "Knives", "HeavyHandguns" } }, { "WitchDoctor", new[] { "Scythes", "TacticalRifles" } },
        { "Berserker", new[] { "Melee" } }
    }.ToDictionary(classPerks => classPerks.Key, classPerks => classPerks.Value.Select(expertise => new classPerk("ZalroDexPerk" + expertise,
        Enumerable.Range(1, 5).Select(perkLevel => new perkLevels(perkLevel * 2, perkLevel)).ToList())).ToList());
    // Each class level from 2 on gives 10 genetic blueprints of each kind a weapon is paid with
    // (RebirthUtilities.GetBlueprint: Strength for melee, Dexterity for ranged), into the bag.
    public static Dictionary<string, List<classRewards>> localClassRewards = localClasses.Keys.ToDictionary(className => className,
        className => Enumerable.Range(2, 9).Select(classLevel => new classRewards { classLevel = classLevel, rewards = new List<classReward> {
            new classReward("geneticBlueprintStrength", 10, 0), new classReward("geneticBlueprintDexterity", 10, 0) } }).ToList());
    // Each class's expertise by the HUD slot (1 melee, 2 ranged, 3 the class's own) that shows
    // it; the pipe weapons have no slot. All go up to level 10.
    public static Dictionary<string, int> localExpertiseTier = new Dictionary<string, int> {
        { "Spears", 1 }, { "Bows", 2 }, { "LongRangeRifles", 3 }, { "Clubs", 1 }, { "Shotguns", 2 },
        { "Swords", 1 }, { "AssaultRifles", 2 }, { "Axes", 1 }, { "Machineguns", 2 },
        { "Batons", 1 }, { "Revolvers", 2 }, { "DeployableTurrets", 3 }, { "Knuckles", 1 }, { "SubmachineGuns", 2 },
        { "Hammers", 1 }, { "Pistols", 2 }, { "ElectricTraps", 3 }, { "Knives", 1 }, { "HeavyHandguns", 2 },
        { "Scythes", 1 }, { "TacticalRifles", 2 }, { "BlackMagic", 3 }, { "Melee", 1 }, { "Rage", 2 }
    };
    public static Dictionary<string, int> localExpertise = localExpertiseTier.Keys
        .Concat(new[] { "PipeRifle", "PipeShotgun", "PipePistol", "PipeMachinegun" })
        .ToDictionary(expertise => expertise, expertise => 10);
    // The expertise whose level follows the class level (Berserker's rage tiers come with it).
    public static Dictionary<string, string> localExpertiseLevelWithClass = new Dictionary<string, string> {
        { "Technogeek", "DeployableTurrets" }, { "Builder", "ElectricTraps" }, { "WitchDoctor", "BlackMagic" }, { "Berserker", "Rage" }
    };
    // The crafting levels (10 to 100 by tens) a category's progress unlocks from firstTier to
    // lastTier, step progress apart.
    static List<craftingLevels> CraftingTiers(int firstTier, int lastTier, float step) {
        return Enumerable.Range(firstTier, lastTier - firstTier + 1).Select(tier => new craftingLevels(tier * step, tier * 10)).ToList();
    }
    // An expertise's crafting perk is "crafting" and its name, as SalvageTools' is
    // craftingSalvageTools; each expertise level is a tier, in two steps: the first five tiers,
    // then the rest (the class HUD's book fragments measure against them).
    public static Dictionary<string, List<categoryCrafting>> localExpertiseCrafting = localExpertise.Keys.ToDictionary(expertise => expertise,
        expertise => new List<categoryCrafting> { new categoryCrafting("crafting" + expertise, CraftingTiers(1, 5, 1f)), new categoryCrafting("crafting" + expertise, CraftingTiers(6, 10, 1f)) });
    public static Dictionary<string, int> localGenetics = new Dictionary<string, int> {
        { "Strength", 10 }, { "Dexterity", 10 }, { "Constitution", 10 }, { "Intelligence", 10 }, { "Charisma", 10 }
    };
    public static Dictionary<string, List<categoryCrafting>> localGeneticsCrafting = localGenetics.Keys.ToDictionary(genetic => genetic,
        genetic => new List<categoryCrafting> { new categoryCrafting("crafting" + genetic, CraftingTiers(1, 10, 1f)) });
    // The tools' crafting, a level for each hundredth of progress (the class book jumpstart pairs
    // mining and chopping 0.5 and salvaging 0.1 with their levels 50 and 10); digging takes 0.75
    // for level 50.
    public static Dictionary<string, List<categoryCrafting>> localOtherCrafting = new Dictionary<string, List<categoryCrafting>> {
        { "Mine", new List<categoryCrafting> { new categoryCrafting("ZalroDexMiningTools", CraftingTiers(1, 10, 0.1f)) } },
        { "Dig", new List<categoryCrafting> { new categoryCrafting("ZalroDexDiggingTools", CraftingTiers(1, 10, 0.15f)) } },
        { "Chop", new List<categoryCrafting> { new categoryCrafting("craftingChoppingTools", CraftingTiers(1, 10, 0.1f)) } },
        { "SalvageTools", new List<categoryCrafting> { new categoryCrafting("craftingSalvageTools", CraftingTiers(1, 10, 0.1f)) } }
    };
    // The auras of the elements the immunity mods guard against (fire, shock, explosion) and
    // bleeding. A player with the aura's buff ("ZalroDexBuff" + aura + "Aura"), a level in its perk
    // and its mod on an equipped item shares it as its ally buff plus that level; a weapon bonus
    // triggers with the base chance plus the chance per level (melee its own).
    public static Dictionary<string, auraData> localAuras = weaponAura.ToDictionary(aura => aura, aura => new auraData {
        progressionName = "ZalroDexPerk" + aura + "Aura", modName = "ZalroDexMod" + aura + "Aura", allyAura = "ZalroDexBuff" + aura + "AuraAlly",
        baseChancePerLevel = 0.05f, chancePerLevel = 0.02f, meleeChance = 0.03f });
    // A bicycle (vehiclebicycle) rides on wheels and a seat; the other vehicles, cars, have every
    // part, with a left and a right headlight (VPHeadlightPatch's even and odd slots).
    public static Dictionary<string, List<RepairableVehicleSlotsEnum>> localVehicleTypes = new Dictionary<string, List<RepairableVehicleSlotsEnum>> {
        { "Bicycle", new List<RepairableVehicleSlotsEnum> { RepairableVehicleSlotsEnum.Wheels, RepairableVehicleSlotsEnum.Seat } },
        { "Car", new List<RepairableVehicleSlotsEnum> { RepairableVehicleSlotsEnum.Battery, RepairableVehicleSlotsEnum.Engine, RepairableVehicleSlotsEnum.FuelTank,
            RepairableVehicleSlotsEnum.Wheels, RepairableVehicleSlotsEnum.Headlight, RepairableVehicleSlotsEnum.Headlight, RepairableVehicleSlotsEnum.Seat } }
    };
    // Each slot takes the part named "resource" and the slot, as the headlight is resourceHeadlight;
    // a vehicle runs without headlights and seat.
    public static Dictionary<RepairableVehicleSlotsEnum, vehiclePartData> localVehicleParts = Enum.GetValues(typeof(RepairableVehicleSlotsEnum)).Cast<RepairableVehicleSlotsEnum>()
        .ToDictionary(slot => slot, slot => new vehiclePartData("resource" + slot, slot != RepairableVehicleSlotsEnum.Headlight && slot != RepairableVehicleSlotsEnum.Seat, 1f));

    // The player's progress ("$var..." cvars) and the constants ("..._Cst" cvars the game's
    // buffs set), kept here so the mod reads and raises them without touching the cvars.
    public static Dictionary<string, float> localVariables = new Dictionary<string, float>();
    // The HUD's three expertise slots start empty until a class fills them.
    public static Dictionary<string, float> localConstants = new Dictionary<string, float> {
        { "$varZalroDexPerk1PercUnit", 0f }, { "$varZalroDexPerk2PercUnit", 0f }, { "$varZalroDexPerk3PercUnit", 0f }
    };

    /// <summary>
    /// Takes the player's "_Cst" cvars that the table lacks, then writes every constant back to the
    /// player, so counters raised here (horde night kills, achievement progress) are saved and shown.
    /// </summary>
    public static void RefreshConstants(EntityPlayerLocal player) {
        if (player == null) return;
        foreach (KeyValuePair<string, float> cvar in player.Buffs.CVars)
            if (cvar.Key.EndsWith("_Cst") && !localConstants.ContainsKey(cvar.Key))
                localConstants[cvar.Key] = cvar.Value;
        foreach (KeyValuePair<string, float> constant in localConstants)
            player.Buffs.SetCustomVar(constant.Key, constant.Value);
    }

    /// <summary>
    /// Run every minute: takes the player's "$var" cvars (other than constants) that the table
    /// lacks, writes the progress kept here back to the player's cvars, then refreshes the constants.
    /// </summary>
    public static IEnumerator UpdateLocalVariables(EntityPlayerLocal player) {
        foreach (KeyValuePair<string, float> cvar in player.Buffs.CVars)
            if (cvar.Key.StartsWith("$var") && !cvar.Key.EndsWith("_Cst") && !localVariables.ContainsKey(cvar.Key))
                localVariables[cvar.Key] = cvar.Value;
        foreach (KeyValuePair<string, float> variable in localVariables)
            player.Buffs.SetCustomVar(variable.Key, variable.Value);
        yield return null;
        RefreshConstants(player);
    }
}

public enum MusicControlOption {
    FadeIn,
    FadeOut
}

/// <summary>A tile entity a player has open, by block position.</summary>
public class TileEntityOwners {
    public Vector3i location;
    public int owner;
}

public enum RepairableVehicleSlotsEnum {
    Battery,
    Engine,
    FuelTank,
    Wheels,
    Headlight,
    Seat
}

/// <summary>The part item that fills a vehicle slot.</summary>
public class vehiclePartData {
    public string itemName;
    public bool requiredToOperate;
    public float durabilityPerQuality;

    public vehiclePartData(string itemName, bool requiredToOperate, float durabilityPerQuality) {
        this.itemName = itemName;
        this.requiredToOperate = requiredToOperate;
        this.durabilityPerQuality = durabilityPerQuality;
    }
}
