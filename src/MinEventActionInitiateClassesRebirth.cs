/*
 * Sets up a new local player's classes. When a random biome spawn is on with no custom scenario,
 * it first spawns a follower, nine zombie spawns and four tornado spawns around the player. Every
 * class listed in RebirthVariables.localClasses then gets its percentage unit set to 1, both in
 * localVariables and in a player cvar. The class's attribute progression and two extra
 * progressions are set to level 1, and ProcessAttribute is run on each class. Execute runs only on
 * a client with a local player, and only when RebirthUtilities.ScenarioSkip returns false.
 */
using UnityEngine.Scripting;

public class MinEventActionInitiateClassesRebirth : MinEventActionRemoveBuff
{
    private int numItems = 1;

    private int numLocation = 0;

    private int numQuality = 0;

    private string itemName = "";

    public override void Execute(MinEventParams _params)
    {
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        EntityPlayerLocal entityPlayerLocal = _params.Self as EntityPlayerLocal;
        if (entityPlayerLocal == null)
        {
            return;
        }
        // A true result from ScenarioSkip ends the action before anything is spawned or set.
        if (RebirthUtilities.ScenarioSkip())
        {
            return;
        }
        ProgressionValue progressionValue;
        // The spawn block is entered for a random biome spawn or any custom scenario. The inner
        // check at the next branch narrows it further.
        if (RebirthVariables.customBiomeSpawn == "random" || RebirthVariables.customScenario != "none")
        {
            // The spawned entities belong to the local player, and the player's id is also passed
            // as the id argument.
            int belongsTo = entityPlayerLocal.entityId;
            int id = entityPlayerLocal.entityId;
            string entityClassName = "";
            string count = "";
            string helperName = "";
            string strSpawnLocation = "static";
            string offset = "";
            string buffAction = "";
            float sizeScale = 1f;
            int despawnHours = -1;
            int helperAlert = 1;
            bool canSpawn = true;
            int followType = 0;
            int followRange = 40;
            int followMinRange = 20;
            int sleeperSpawnRule = 1;
            int closestWaterBlockPlacedSizeCm = 1;
            bool quiet = false;
            bool npcToNPCHelper = true;
            int npcSize = -1;
            int zombieFactionType = -1;
            int maximumNumberOfExistingZombiesNearby = -1;
            string customEntity = "";
            string hireEntity2 = "";
            int maxAmountOfSpawnedEntities = 1;
            string spawnedEntityFaction = "";
            string spawnedEntityFaction2 = "";
            // These overrides apply to the follower spawn: one entity, despawn hours 1, canSpawn
            // false.
            count = "1";
            despawnHours = 1;
            canSpawn = false;
            string restrictHires = RebirthVariables.customRestrictHires;
            string customScenario = RebirthVariables.customScenario;
            // With the outer test, spawning happens only when customBiomeSpawn is "random" and the
            // scenario is "none", and never while playtesting.
            if (customScenario == "none" && !GameUtils.IsPlaytesting())
            {
                // The "nofollowers" hire restriction skips only the follower spawn; the zombie and
                // tornado spawns below still run.
                if (restrictHires != "nofollowers")
                {
                    // The water-block size argument is 0 for the follower and set back to 1 for
                    // every later spawn.
                    closestWaterBlockPlacedSizeCm = 0;
                    // The eight class names go as one comma-separated string in a single call.
                    entityClassName = "ZalroDexNPCShepherd001_FR," +
                "ZalroDexNPCPitbull001_FR," +
                "ZalroDexNPCLabrador001_FR," +
                "ZalroDexNPCHusky001_FR," +
                "ZalroDexNPCGoldenRetriever001_FR," +
                "ZalroDexNPCDoberman001_FR," +
                "ZalroDexNPCDalmatian001_FR," +
                "ZalroDexNPCBullTerrier001_FR";
                    buffAction = "";
                    RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                }

                // From here on, each call uses canSpawn true, despawn hours 0 and an empty buff
                // action.
                canSpawn = true;
                buffAction = "";
                count = "1";
                despawnHours = 0;
                closestWaterBlockPlacedSizeCm = 1;
                // The "1" set two lines above is overwritten, so each zombie call asks for count
                // "30".
                count = "30";
                entityClassName = "zombieBoe";
                // Each call below changes only entityClassName and reuses every other argument
                // from the call before.
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieBoe";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieJoe";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieArlene";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieDarlene";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieMarlene";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieYo";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieSteve";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                entityClassName = "zombieBusinessMan";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                // The tornado class is spawned in four calls with counts 25, 30, 35 and 40, and
                // every other argument is unchanged.
                count = "25";
                entityClassName = "ZalroDexWindTornado";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                count = "30";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                count = "35";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
                count = "40";
                RebirthUtilities.SpawnEntity(belongsTo, entityClassName, helperAlert, "", "", count, strSpawnLocation, helperName, offset, sizeScale, npcSize, npcToNPCHelper, quiet, canSpawn, id, despawnHours, buffAction, followMinRange, followType, followRange, sleeperSpawnRule, closestWaterBlockPlacedSizeCm, zombieFactionType, maximumNumberOfExistingZombiesNearby, customEntity, hireEntity2, maxAmountOfSpawnedEntities, spawnedEntityFaction, spawnedEntityFaction2, false, false);
            }
        }
        // This loop and the progressions after it run whether or not anything was spawned above.
        foreach (string classn in RebirthVariables.localClasses.Keys)
        {
            // The value is written both to localVariables and to the player's cvar, so the two
            // start out equal at 1.
            RebirthVariables.localVariables["$varZalroDex" + classn + "PercUnit"] = 1f;
            entityPlayerLocal.Buffs.SetCustomVar("$varZalroDex" + classn + "PercUnit", 1f, true);
            // The progression name is "zalrodexatt" plus the lower-cased class key. It must exist,
            // since the result is used without a null check.
            progressionValue = entityPlayerLocal.Progression.GetProgressionValue("zalrodexatt" + classn.ToLower());
            progressionValue.Level = 1;
            // ProcessAttribute gets true here, unlike the false passed in MinEventActionInjectDNA.
            RebirthUtilities.ProcessAttribute(_params.Self, "$varZalroDex" + classn + "PercUnit", true);
        }
        // Both progressions are also used without a null check, so they must exist for the player.
        progressionValue = entityPlayerLocal.Progression.GetProgressionValue("ZalroDexPerkChoiceIsMine");
        progressionValue.Level = 1;
        progressionValue = entityPlayerLocal.Progression.GetProgressionValue("zalrodexattachievements");
        progressionValue.Level = 1;
    }
}
