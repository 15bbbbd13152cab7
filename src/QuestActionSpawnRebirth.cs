/*
 * Requests scripted groups of spawns around the owner of a quest. When the action runs, its ID
 * picks one named event, and that event calls RebirthUtilities.SpawnEntity once per group, with
 * every setting held in a local variable. PerformAction declares each setting with a default, then
 * one if-else chain compares ID against fixed names. The matching branch changes only what differs
 * and calls SpawnEntity after each change, so each call inherits every earlier change made in the
 * same branch. An ID that matches none of the names does nothing, and Clone and ParseProperties
 * only defer to BaseQuestAction, so an action's behavior is fixed by its ID alone.
 */
using UnityEngine;
using UnityEngine.Scripting;

/// <summary>
/// Unity's Preserve attribute keeps this class through managed code stripping, which matters for a
/// type that is created by name rather than through a direct reference in code. The class declares
/// no fields of its own. PerformAction reads only its locals, the quest passed in, ID and two
/// RebirthVariables settings.
/// </summary>
[Preserve]
public class QuestActionSpawnRebirth : BaseQuestAction
{
    /// <summary>
    /// Left empty because nothing is prepared ahead of time. PerformAction rebuilds every spawn
    /// setting from its own defaults on each call, so there is no state to set up or to carry
    /// between runs.
    /// </summary>
    public override void SetupAction()
    {
    }
	/// <summary>
	/// Runs the event named by ID. Because the settings are locals, each run starts from the same
	/// defaults, and running the same action twice requests the same groups twice. No result of
	/// SpawnEntity is read, so every branch makes all of its calls in order whatever the earlier
	/// calls did. The method reports nothing back to the quest.
	/// </summary>
	public override void PerformAction(Quest ownerQuest)
    {
		// When GameUtils.IsPlaytesting() returns true, the method leaves before touching the
		// quest, so no branch runs: no sound plays and no spawn is requested.
		if (GameUtils.IsPlaytesting())
			return;
		
		// Both ids come from the same player, the one who owns the quest's journal, and no branch
		// that makes a call changes them. Every SpawnEntity call passes entityId first and
		// masterEntityID fifteenth. If ownerQuest, OwnerJournal or OwnerPlayer is null, this
		// member access throws a NullReferenceException before any branch runs.
		int entityId = ownerQuest.OwnerJournal.OwnerPlayer.entityId;
		int masterEntityID = ownerQuest.OwnerJournal.OwnerPlayer.entityId;
		// The locals from here down are the shared defaults. Every branch starts from these
		// values, and each assignment inside a branch stays in force for all later calls of that
		// branch. A value set for a boss must therefore be put back by hand before the next call,
		// or the next group inherits it. entityIDType, spawnHitMask, spawnCustomParams and
		// customParamKeyTypeValue stay empty strings in every call.
		string spawnEntityClass = "";
		string entityIDType = "";
		string spawnPos = "";
		// Passed seventh. Only two branches, FactionWarWave1_Tier1 and Ghosts_Tier1, switch it to
		// "dynamic", and only for their closing survivor calls. Every other call sends "static".
		string entityGroup = "static";
		string spawnHitMask = "";
		string customParamKeyTypeValue = "";
		// A float of 1f unless a boss call raises it: 1.2f for the AmmoMachine and TheHunt bosses,
		// and 1.5f for the Toxic, MiniHorde and NanosEnd bosses. A branch that raises it and does
		// not set it back passes the raised value to every later call in that branch.
		float scale = 1f;
		// Defaults to -1. The Start branch passes 1 for its follower call and 0 afterwards, and
		// the FactionWar and Ghosts branches switch to 0 for their survivor calls. All other calls
		// pass -1.
		int spawnFaction = -1;
		// One per call unless a branch raises it: 2 in Kamikaze, 10 for the Ghosts snakes, 4 for
		// the TheHunt wolves, 15 for the Hazard group, and 20 for the Toxic and MiniHorde minions.
		// Ghosts and TheHunt set it back to 1 straight after. Hazard, Toxic and MiniHorde raise it
		// only on their last call, so no later call inherits it.
		int spawnCount = 1;
		// True by default and passed fourteenth. Start passes false only for its follower call.
		// FactionWar and Ghosts switch to false for their survivor calls. The four
		// QuestStarterDecoys branches pass false on all of their calls.
		bool blankOut = true;
		// minSpawnCount, deludeChance and aliveDays keep 0, 40 and 20 in every branch that makes a
		// call, so every call passes the same three values. In the argument list they sit at
		// positions 19, 20 and 18, which is not their declaration order.
		int minSpawnCount = 0;
		int deludeChance = 40;
		int aliveDays = 20;
		// minSpawnDist stays 1 in every call and goes third, while maxSpawnDist goes
		// twenty-second, nineteen places later, so the two are easy to mix up when editing a call.
		// maxSpawnDist starts at 1 and is set to 0 for the Start follower call, the TheHunt wolves
		// and the Hazard, Toxic and MiniHorde groups.
		int minSpawnDist = 1;
		int maxSpawnDist = 1;
		// attackPlayer stays false and giveExp stays true in every call. They are passed
		// thirteenth and twelfth, the reverse of their declaration order.
		bool attackPlayer = false;
		bool giveExp = true;
		// Stays -1 for every call, the Start branch's follower call included. That call differs
		// from the others through spawnFaction 1, blankOut false and maxSpawnDist 0 instead.
		int spawnIsFollower = -1;
		// Starts at -1. Boss calls set it to 1, and the code after each of them sets it to 0, not
		// back to -1. After a boss, the remaining calls pass 0, while branches without a boss
		// assignment pass -1 throughout. For example, AmmoMachine passes 1 once and then 0 ten
		// times, and Kamikaze passes -1 on all nine calls.
		int spawnIsBoss = -1;
		// Defaults to -1. Branches set it to 11, 1 or 5. Whether a branch puts it back to -1 after
		// use decides what its later calls pass, as traced in the branches below.
		int spawnIsBossPanic = -1;
		// Non-empty only on boss calls. Every branch with a later call clears it right after the
		// boss, so no minion or follower call passes a loot override.
		string spawnLootOverride = "";
		string spawnCustomParams = "";
		// Stays 1 for every call. It is passed twenty-seventh, between spawnLootOverride and the
		// two custom-param strings.
		int spawnCustomParamValInt = 1;
		// spawnCustomParamStringVal goes twenty-eighth and spawnCustomParamStringKey twenty-ninth.
		// Both are strings, so swapping them in a call still compiles. The value string is
		// non-empty only on the Hazard, Toxic, MiniHorde and NanosEnd boss calls. The key is set
		// on boss calls, on the AmmoMachine kamikazes and on the Toxic and MiniHorde minions.
		string spawnCustomParamStringVal = "";
		string spawnCustomParamStringKey = "";
		bool spawnCustomParamBool = false;
		bool spawnMultEntities = false;

		
		// The branch assigns locals only. It restates each default in declaration order, and
		// entityGroup is the one value that differs from the declarations: "dynamic" instead of
		// "static".
		if (ID == "DUMMY_FR") // Copy this for new event
		{
			entityId = ownerQuest.OwnerJournal.OwnerPlayer.entityId;
			masterEntityID = ownerQuest.OwnerJournal.OwnerPlayer.entityId;
			spawnEntityClass = "";
			entityIDType = "";
			spawnPos = "";
			entityGroup = "dynamic";
			spawnHitMask = "";
			customParamKeyTypeValue = "";
			scale = 1f;
			spawnFaction = -1;
			spawnCount = 1;
			blankOut = true;
			minSpawnCount = 0;
			deludeChance = 40;
			aliveDays = 20;
			minSpawnDist = 1;
			maxSpawnDist = 1;
			attackPlayer = false;
			giveExp = true;
			spawnIsFollower = -1;
			spawnIsBoss = -1;
			spawnIsBossPanic = -1;
			spawnLootOverride = "";
			spawnCustomParams = "";
			spawnCustomParamValInt = 1;
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "";
			spawnCustomParamBool = false;
		}
		
        else if (ID == "spawn_QuestAmmoMachine")
        {
			// Eleven calls in a fixed order: one boss, four kamikazes, two calls with panic 1,
			// then four with panic -1. The boss call uses zombieWightRadiated with spawnIsBoss 1,
			// spawnPos "30", scale 1.2f, panic 11, a loot override and a key, and each of these is
			// changed before the next call.
			spawnEntityClass = "zombieWightRadiated";
			spawnIsBoss = 1;
			spawnPos = "30";
			spawnLootOverride = "ZalroDexEventLootContainerAmmoMachine";
			scale = 1.2f;
			spawnIsBossPanic = 11;
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1B";
			
			// Every SpawnEntity call in this file passes the same 31 arguments in the same order;
			// only the locals' values differ between calls. Arguments four and five are always
			// empty string literals and the last two are always false, so no local controls them.
			// The rest are positional. Since neighbours share a type (strings at positions 4 to 9,
			// ints at 18 to 24), a swapped pair still compiles.
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// Undoes the boss settings before the kamikazes. spawnIsBoss becomes 0 rather than the
			// -1 default. The key is cleared here but set again to the Tier3 name below, so the
			// empty value from this assignment is not what the next call sees.
			spawnIsBoss = 0;
			spawnLootOverride = "";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "";
			scale = 1f;
			spawnIsBossPanic = -1;
			spawnPos = "25";
			// spawnPos "25" and scale 1f, set just above, now hold for every remaining call in
			// this branch, since nothing below changes them.
			spawnEntityClass = "ZalroDexKamikazeTier3";
			spawnCustomParamStringKey = "ZalroDexKamikazeDecayTier3";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			// This Tier4 key applies to the next two calls. The result is one Tier3, two Tier4 and
			// one Tier5 kamikaze, all of class ZalroDexKamikazeTier3.
			spawnCustomParamStringKey = "ZalroDexKamikazeDecayTier4";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnCustomParamStringKey = "ZalroDexKamikazeDecayTier5";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// Clearing the key here matters: without it, the radiated biker and every later call
			// in this branch would inherit the Tier5 key. spawnIsBossPanic 1 applies to this call
			// and to the soldier call after it.
			spawnCustomParamStringKey = "";
			spawnEntityClass = "zombieBikerRadiated";
			spawnIsBossPanic = 1;
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSoldierRadiated";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// Set back to -1 so the two leaders and two giants that follow pass the default panic
			// value. spawnIsBoss stays 0 and spawnPos stays "25" for them.
			spawnIsBossPanic = -1;

			// Class names are passed exactly as written, digits and underscores included. Each of
			// the four remaining calls changes only spawnEntityClass.
			spawnEntityClass = "ZalroDexZombie020_1_1aLeaderTier1";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexZombie020_2_1bLeaderTier1";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// The last two calls of the branch, one per giant class. After them the method ends
			// and the values left in the locals are discarded.
			spawnEntityClass = "ZalroDexZombieGiant001";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexZombieGiant002";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_Kamikaze")
		{
			// Nine calls use one class, set once here, and only spawnPos changes between them. No
			// boss settings are touched, so spawnIsBoss and spawnIsBossPanic pass their -1
			// defaults throughout.
			spawnEntityClass = "ZalroDexKamikazeTier1Quest";
			
			// spawnCount 2 is never set back in this branch, so all nine calls pass 2, which sums
			// to 18 over the branch.
			spawnCount = 2;
			// spawnPos steps down by 2 from "34" to "18": 34, 32, 30, 28, 26, 24, 22, 20, 18, one
			// value per call. The values are strings, so a new step must be written as text, not
			// as an int.
			spawnPos = "34";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "32";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "30";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "28";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "26";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "24";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "22";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "20";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "18";
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_Start")
		{
			// Followers come first, then zombies, then four tornado calls. These three assignments
			// shape the follower call, so they must come before the if. The block after the if
			// sets blankOut and spawnFaction again, whether or not the follower call ran.
			spawnPos = "1";
			spawnFaction = 1;
			blankOut = false;
			
            // Read once. The test is an exact, case-sensitive string comparison, so only the text
            // "nofollowers" skips the follower call. Any other value, null or empty included, lets
            // it run.
            string customRestrictHires = RebirthVariables.customRestrictHires;
			if (customRestrictHires != "nofollowers")
				{
				// maxSpawnDist 0 is set only inside this block, so it reaches the follower call
				// alone. spawnEntityClass holds eight class names separated by commas in one
				// string, passed as a single argument. customParamKeyTypeValue is set to the empty
				// string it already held.
				maxSpawnDist = 0;
				spawnEntityClass = "ZalroDexNPCShepherd001_FR,ZalroDexNPCPitbull001_FR,ZalroDexNPCLabrador001_FR,ZalroDexNPCHusky001_FR,ZalroDexNPCGoldenRetriever001_FR,ZalroDexNPCDoberman001_FR,ZalroDexNPCDalmatian001_FR,ZalroDexNPCBullTerrier001_FR";
				customParamKeyTypeValue = "";
				
				RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
				}
			
			// These resets run whether or not the follower block ran, so the zombie and tornado
			// calls get blankOut true, spawnFaction 0 and maxSpawnDist 1 either way. spawnFaction
			// 0 is not the -1 default, so every remaining call in this branch passes 0. The
			// spawnPos that reaches the next call is "30".
			blankOut = true;
			customParamKeyTypeValue = "";

			spawnPos = "1";
			spawnFaction = 0;
			maxSpawnDist = 1;

			spawnPos = "30";
			// Nine zombie calls at spawnPos "30": zombieBoe twice in a row, then one each of seven
			// other classes. Each call changes only spawnEntityClass, so all other arguments
			// match.
			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieJoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieArlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieMarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieYo";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSteve";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieBusinessMan";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// Four calls with the same class, ZalroDexWindTornado, that differ only in spawnPos:
			// "25", "30", "35" and "40". They still pass spawnFaction 0 and blankOut true from the
			// resets above.
			spawnEntityClass = "ZalroDexWindTornado";
			spawnPos = "25";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "30";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "35";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnPos = "40";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_FactionWarWave1_Tier1")
		{
			// Boss first, then nine bandit calls at "40", ten zombie calls at "20" and four
			// survivor calls at "10", which makes 24 calls. The boss uses spawnPos "50", a loot
			// override and a key. Scale stays 1f and spawnIsBossPanic stays -1 from the defaults.
			spawnEntityClass = "ZalroDexBanditCyborg001AxeBossTier1";
			spawnIsBoss = 1;
			spawnPos = "50";
			spawnLootOverride = "ZalroDexBanditCyborg001AxeBossTier1Loot";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1BNoSpeed";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// Clears the boss-only values before the bandits. spawnIsBoss becomes 0, and every
			// later call in this branch passes 0, survivors included.
			spawnIsBoss = 0;
			spawnLootOverride = "";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "";
			spawnPos = "40";
			
			// Nine bandit calls at "40", one per class. spawnCount, scale and spawnFaction keep
			// their defaults for all of them.
			spawnEntityClass = "ZalroDexBanditMan001aBat";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan001bAxe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan002aClub";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan002bKnife";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan003aSpear";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan005aMachete";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditMan005dBat";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditWoman001dAxe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexBanditWoman001gMachete";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// Moves the group to "20" for ten zombie calls, one per class. Only spawnEntityClass
			// changes between them, so the bandits' other settings carry over unchanged.
			spawnPos = "20";
			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieJoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieArlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieMarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieYo";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSteve";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieBusinessMan";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSkateboarder";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieNurse";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// Four settings change together for the survivor calls: blankOut false, spawnPos "10",
			// spawnFaction 0 and entityGroup "dynamic". Because they are set after all zombie
			// calls, moving a zombie call below this point would change what that call passes.
			blankOut = false;
			spawnPos = "10";
			spawnFaction = 0;
			entityGroup = "dynamic";

			spawnEntityClass = "ZalroDexSurvivorMan010bBat";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "ZalroDexSurvivorMan002f1Spear";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "ZalroDexSurvivorMan002cMachete";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "ZalroDexSurvivorMan000eAxe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_Ghosts_Tier1")
		{
            // The sound call comes before any spawn and does not depend on
            // customEventsNotification, unlike in TheHunt. After it come one boss snake at "25", a
            // ten-count snake call at "20" and two survivor calls at "15".
            Audio.Manager.PlayInsidePlayerHead("snakealert", -1, 0.0f, false, false);
			
			// Only class and position change for this call. spawnIsBoss, spawnIsBossPanic, the
			// loot override and the custom strings keep their defaults, so its arguments differ
			// from an ordinary call's by class and position alone.
			spawnEntityClass = "ZalroDexCloakedSnakeBoss";
			spawnPos = "25";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// spawnCount 10 applies to this call only. The block below sets it back to 1 before
			// the survivors.
			spawnEntityClass = "ZalroDexCloakedSnake";
			spawnPos = "20";
			spawnCount = 10;
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// The survivor calls get blankOut false, spawnPos "15", spawnFaction 0 and entityGroup
			// "dynamic". spawnCount must return to 1 here, or both survivor calls would pass 10.
			blankOut = false;
			spawnPos = "15";
			spawnCount = 1;
			spawnFaction = 0;
			entityGroup = "dynamic";

			spawnEntityClass = "ZalroDexSurvivorMan010bBat";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "ZalroDexSurvivorMan002cMachete";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_TheHunt_Tier1")
		{
			// The alert sound plays only when RebirthVariables.customEventsNotification is true.
			// The spawns below run either way.
			if (RebirthVariables.customEventsNotification)
				{
				Audio.Manager.PlayInsidePlayerHead("ZalroDexScarecrowAlert", -1, 0.0f, false, false);
				}
			
			// Boss call with spawnIsBoss 1, spawnPos "35", scale 1.2f, a loot override and a key.
			// The block after it clears the boss, loot and string values but not scale, so every
			// later call here, wolves and zombies included, still passes 1.2f.
			spawnEntityClass = "ZalroDexWerewolfBossTier1";
			spawnIsBoss = 1;
			spawnPos = "35";
			scale = 1.2f;
			spawnLootOverride = "ZalroDexWerewolfBossTier1Loot";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1NoSpeed";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnIsBoss = 0;
			spawnLootOverride = "";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "";
			// One wolf call with spawnCount 4 and maxSpawnDist 0, and both are set back to 1 right
			// after it. spawnIsBoss is already 0 from the lines above.
			spawnEntityClass = "ZalroDexAnimalWolfMaleForestSmall";
			spawnPos = "25";
			spawnCount = 4;
			maxSpawnDist = 0;
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnCount = 1;
			maxSpawnDist = 1;
			spawnPos = "15";
			// Twelve zombie calls at "15", one per class, with spawnCount 1, maxSpawnDist 1 and
			// spawnIsBoss 0. Only spawnEntityClass changes between them.
			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieJoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieArlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieMarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieYo";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSteve";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieSkateboarder";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			
			spawnEntityClass = "zombiePartyGirl";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieMoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieFemaleFat";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieFatHawaiian";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_Hazard_Tier1")
		{
            // The sound plays unconditionally, before the two calls: a boss at "35", then one
            // mixed group at "30".
            Audio.Manager.PlayInsidePlayerHead("malehatesense05", -1, 0.0f, false, false);
			
			spawnEntityClass = "ZalroDexPandemicMan002aMacheteBossTier1";
			spawnIsBoss = 1;
			spawnPos = "35";
			spawnLootOverride = "ZalroDexPandemicMan002aMacheteBossTier1Loot";
			// spawnCustomParamStringVal is "boss_event" for this call and is cleared after it. The
			// key is the same ZalroDexBossBuffTier1BNoSpeed passed by the FactionWar and NanosEnd
			// bosses.
			spawnCustomParamStringVal = "boss_event";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1BNoSpeed";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnIsBoss = 0;
			spawnLootOverride = "";
			spawnCustomParamStringVal = "";
			spawnCustomParamStringKey = "";
			spawnPos = "30";
			// One call covers the whole group. The class string lists 15 comma-separated names
			// with repeats: Bat three times, and Axe, Knife and Spear four times each. spawnCount
			// is 15, equal to the number of entries, so changing the list without changing
			// spawnCount breaks that match. maxSpawnDist 0 applies here and, since this is the
			// last call, to nothing else.
			spawnEntityClass = "ZalroDexPandemicMan001aBatTier1,ZalroDexPandemicMan001aAxeTier1,ZalroDexPandemicWoman001aKnifeTier1,ZalroDexPandemicWoman001aSpearTier1,ZalroDexPandemicMan001aBatTier1,ZalroDexPandemicMan001aAxeTier1,ZalroDexPandemicWoman001aKnifeTier1,ZalroDexPandemicWoman001aSpearTier1,ZalroDexPandemicMan001aAxeTier1,ZalroDexPandemicWoman001aKnifeTier1,ZalroDexPandemicWoman001aSpearTier1,ZalroDexPandemicMan001aBatTier1,ZalroDexPandemicMan001aAxeTier1,ZalroDexPandemicWoman001aKnifeTier1,ZalroDexPandemicWoman001aSpearTier1";
			spawnCount = 15;
			maxSpawnDist = 0;
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_ToxicTier1")
		{	
			// The 21-name class string is set once and used by both calls, boss and minions. The
			// boss call passes spawnIsBoss 1, spawnPos "40", scale 1.5f, panic 5, maxSpawnDist 0,
			// a loot override, a value string and a key.
			spawnEntityClass = "zombieYo,zombieTomClark,zombieArlene,zombieDarlene,zombieMarlene,zombieNurse,zombiePartyGirl,zombieSteve,zombieJoe,zombieLab,zombieBusinessMan,zombieBurnt,zombieMaleHazmat,zombieUtilityWorker,zombieSpider,zombieBoe,zombieJanitor,zombieSkateboarder,zombieMoe,zombieFatHawaiian,zombieFemaleFat";
			spawnIsBoss = 1;
			spawnPos = "40";
			spawnLootOverride = "ZalroDexToxicBossLoot";
			spawnCustomParamStringVal = "ZalroDexNavToxicBoss";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1B";
			spawnIsBossPanic = 5;
			scale = 1.5f;
			maxSpawnDist = 0;
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			// Clears the boss, loot, scale and value-string settings but not spawnIsBossPanic, so
			// the minion call still passes 5. It keeps the 21-name class string, raises spawnCount
			// to 20 and replaces the key with ZalroDexMinionBuffTier1.
			spawnIsBoss = 0;
			spawnLootOverride = "";
			scale = 1f;
			spawnCustomParamStringVal = "";
			spawnPos = "30";
			spawnCount = 20;
			maxSpawnDist = 0;
			spawnCustomParamStringKey = "ZalroDexMinionBuffTier1";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_MiniHordeBossTier1")
		{
            // The sound plays unconditionally. Then comes a zombieBiker boss at "30" with panic 1
            // and scale 1.5f, followed by one minion call. The boss keeps maxSpawnDist at its
            // default of 1; only the minion call passes 0.
            Audio.Manager.PlayInsidePlayerHead("zombiefemalescoutalert", -1, 0.0f, false, false);
			
			spawnEntityClass = "zombieBiker";
			spawnIsBoss = 1;
			spawnPos = "30";
			spawnIsBossPanic = 1;
			scale = 1.5f;
			spawnLootOverride = "ZalroDexMiniHordeBossTier1Loot";
			spawnCustomParamStringVal = "ZalroDexNavMiniHordeBoss";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1B";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			// Unlike in Toxic, this block resets spawnIsBossPanic to -1 and scale to 1f, so the
			// 20-count zombieSoldierFeral call passes neither boss value. Its key is
			// ZalroDexMinionBuffTier1, the same minion key Toxic uses.
			spawnIsBoss = 0;
			spawnLootOverride = "";
			spawnIsBossPanic = -1;
			spawnCustomParamStringVal = "";
			scale = 1f;
			spawnPos = "20";
			spawnCount = 20;
			spawnEntityClass = "zombieSoldierFeral";
			maxSpawnDist = 0;
			spawnCustomParamStringKey = "ZalroDexMinionBuffTier1";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_ZalroDex_NanosEnd_Tier1")
		{	
			// A single boss call at "20" with scale 1.5f, a loot override, a value string and a
			// key. Nothing is reset after it because no call follows.
			spawnEntityClass = "NanoCyborg005_Event_FR";
			spawnIsBoss = 1;
			spawnPos = "20";
			scale = 1.5f;
			spawnLootOverride = "ZalroDexQuestLootNanoTier1";
			spawnCustomParamStringVal = "ZalroDexNavNanoCyborg005_FR";
			spawnCustomParamStringKey = "ZalroDexBossBuffTier1BNoSpeed";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_QuestStarterDecoysWave1")
		{
			// The four QuestStarterDecoys branches share one setup: blankOut false, spawnPos "20"
			// and spawnIsBossPanic 1, with the key set to the empty string it already holds. They
			// differ only in their classes. Wave1 makes two calls, zombieBoe and zombieJoe.
			blankOut = false;
			spawnPos = "20";
			spawnIsBossPanic = 1;
			spawnCustomParamStringKey = "";
			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieJoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_QuestStarterDecoysWave2")
		{
			// Wave2 makes four calls, zombieJanitor, zombieArlene, zombieLab and zombieDarlene,
			// with the same setup as Wave1.
			blankOut = false;
			spawnPos = "20";
			spawnIsBossPanic = 1;
			spawnCustomParamStringKey = "";
			spawnEntityClass = "zombieJanitor";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieArlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieLab";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_QuestStarterDecoysWave3")
		{
			// Wave3 makes six calls. zombieLab and zombieDarlene repeat from Wave2, followed by
			// zombieMarlene, zombieYo, zombieSteve and zombieBusinessMan.
			blankOut = false;
			spawnPos = "20";
			spawnIsBossPanic = 1;
			spawnCustomParamStringKey = "";
			spawnEntityClass = "zombieLab";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieMarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieYo";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSteve";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieBusinessMan";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
		
		else if (ID == "spawn_QuestStarterDecoysEnd")
		{
			// Ten calls that use each class from Wave1, Wave2 and Wave3 once: the two from Wave1,
			// then zombieJanitor and zombieArlene, then the six of Wave3. A class added to a wave
			// does not appear here unless it is written in as well.
			blankOut = false;
			spawnPos = "20";
			spawnIsBossPanic = 1;
			spawnCustomParamStringKey = "";
			spawnEntityClass = "zombieBoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieJoe";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieJanitor";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieArlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieLab";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieDarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieMarlene";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieYo";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
			
			spawnEntityClass = "zombieSteve";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);

			spawnEntityClass = "zombieBusinessMan";
			
			RebirthUtilities.SpawnEntity(entityId, spawnEntityClass, minSpawnDist, "", "", spawnPos, entityGroup, entityIDType, spawnHitMask, scale, spawnIsFollower, giveExp, attackPlayer, blankOut, masterEntityID, spawnFaction, customParamKeyTypeValue, aliveDays, minSpawnCount, deludeChance, spawnCount, maxSpawnDist, spawnIsBoss, spawnIsBossPanic, spawnCustomParams, spawnLootOverride, spawnCustomParamValInt, spawnCustomParamStringVal, spawnCustomParamStringKey, false, false);
		}
	}

    /// <summary>
    /// Creates a new QuestActionSpawnRebirth and passes it to the base CopyValues. Since this class
    /// declares no fields, the base copy is the only state a clone can receive.
    /// </summary>
    public override BaseQuestAction Clone()
    {
        QuestActionSpawnRebirth questActionSpawnRebirth = new QuestActionSpawnRebirth();
        base.CopyValues((BaseQuestAction)questActionSpawnRebirth);
        return questActionSpawnRebirth;
    }

    /// <summary>
    /// Parses nothing of its own. Every spawn setting is hard-coded in PerformAction and chosen by
    /// ID, so a property added to the quest data has no effect on the spawns unless code here reads
    /// it.
    /// </summary>
    public override void ParseProperties(DynamicProperties properties)
    {
        base.ParseProperties(properties);
    }
}
