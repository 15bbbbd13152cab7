/*
 * Checks dialog requirements that read the mod's settings, the blood moon day, the farmer trader
 * achievement, open trader jobs and hire limits. Each test writes static game state such as
 * RebirthVariables, GameStats, QuestClass.s_Quests and ConnectionManager.Instance. It then passes
 * a requirement, its two strings and the player (plus the trader where one is needed) to the
 * statically imported Check, and asserts the result. That state is shared between tests, so
 * several of them put settings back at their end.
 */
using static TestDialog;
using Xunit;

/// <summary>Dialog options gated on the mod's settings, horde days, jobs and hires.</summary>
public class DialogOptionTests
{
	[Fact]
	public void OptionValid_ComparesTheModsOptions()
	{
		var player = new EntityPlayerLocal();
		RebirthVariables.customRestrictHires = "perk";
		RebirthVariables.customMaxJobs = 3;
		RebirthVariables.customHordeNight = true;
		// Option names match without the "custom" prefix, and string values compare ignoring case,
		// so "PERK" equals the stored "perk".
		Assert.True(Check(new DialogRequirementIsOptionValid(), "", "RestrictHires,==,PERK", player));
		// The prefixed field name works as well; the values are equal here, so != fails.
		Assert.False(Check(new DialogRequirementIsOptionValid(), "", "customRestrictHires,!=,perk", player));
		Assert.True(Check(new DialogRequirementIsOptionValid(), "", "MaxJobs,>=,3", player));
		// Operators may also be written as letters: LT is less than, so 3 LT 3 fails.
		Assert.False(Check(new DialogRequirementIsOptionValid(), "", "MaxJobs,LT,3", player));
		Assert.True(Check(new DialogRequirementIsOptionValid(), "", "HordeNight,==,true", player));
		// An option name that matches nothing makes the requirement fail.
		Assert.False(Check(new DialogRequirementIsOptionValid(), "", "NoSuchOption,==,1", player));

		// The Not variant gives the opposite answer: 3 LTE 3 holds, so it fails, and the unknown
		// name that failed above now passes.
		Assert.False(Check(new DialogRequirementNotIsOptionValid(), "", "MaxJobs,LTE,3", player));
		Assert.True(Check(new DialogRequirementNotIsOptionValid(), "", "NoSuchOption,==,1", player));
	}

	[Fact]
	public void HordeDay_OnTheBloodMoonDay()
	{
		// A fresh GameManager gives a World whose clock the test sets directly.
		GameManager.Instance = new GameManager();
		GameStats.Values[EnumGameStats.BloodMoonDay] = 7;
		var player = new EntityPlayerLocal();
		// Time runs 24000 ticks a day and 1000 an hour, with day 1 starting at tick 0, so 6 *
		// 24000 is the start of day 7 and the added 9000 is the hour.
		GameManager.Instance.World.worldTime = 6 * 24000 + 9000; // day 7, 9:00
		Assert.True(Check(new DialogRequirementIsHordeDay(), "", "", player));
		Assert.False(Check(new DialogRequirementIsNotHordeDay(), "", "", player));
		GameManager.Instance.World.worldTime = 7 * 24000 + 1000; // day 8
		Assert.False(Check(new DialogRequirementIsHordeDay(), "", "", player));
		Assert.True(Check(new DialogRequirementIsNotHordeDay(), "", "", player));
		// Removing the stat keeps a blood moon day from leaking into other tests.
		GameStats.Values.Remove(EnumGameStats.BloodMoonDay);
	}

	[Fact]
	public void FarmerSpecialMission_AtFarmerTraderLevelOne()
	{
		// Registering the mission's quest class lets CreateQuest build it further down.
		QuestClass.s_Quests["quest_ZalroDexMissionChickenCoop"] = new QuestClass { ID = "quest_ZalroDexMissionChickenCoop" };
		var player = new EntityPlayerLocal();
		// With the achievement at its default level the missions stay hidden.
		Assert.False(Check(new DialogRequirementShowFarmerSpecialMissionsRebirth(), "", "", player));
		player.Progression.SetLevel("ZalroDexAchievementFarmerTrader", 1);
		Assert.True(Check(new DialogRequirementShowFarmerSpecialMissionsRebirth(), "", "", player));
		player.QuestJournal.AddQuest(QuestClass.CreateQuest("quest_ZalroDexMissionChickenCoop"));
		// An active chicken coop mission hides the offer.
		Assert.False(Check(new DialogRequirementShowFarmerSpecialMissionsRebirth(), "", "", player));
		player.QuestJournal.quests.Clear();
		player.Progression.SetLevel("ZalroDexAchievementFarmerTrader", 2);
		// Level 2 hides it as well, so the offer belongs to level 1 and not to every level from 1
		// up.
		Assert.False(Check(new DialogRequirementShowFarmerSpecialMissionsRebirth(), "", "", player));
		player.Progression.SetLevel("ZalroDexAchievementFarmerTrader", 1);
		player.Buffs.SetCustomVar("$ZalroDexChickenCoopSchematicUnlocked", 1f);
		// Once the coop schematic is unlocked the mission is no longer offered, even at level 1.
		Assert.False(Check(new DialogRequirementShowFarmerSpecialMissionsRebirth(), "", "", player));
	}

	[Fact]
	public void QuestStatus_OpenJobSlotsWithTheTrader()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		// The trader is never spawned, so its jobs count while it is not loaded; its QuestFaction
		// of 1 ties it to the tier set for faction 1 below.
		var trader = new EntityNPC { entityId = 500, NPCInfo = new NPCInfo { QuestFaction = 1 } };
		// Entity 600 is a loaded EntityAliveV2, the giver of job5, whose jobs are left out of the
		// count.
		world.Spawn<EntityAliveV2>(600);
		player.QuestJournal.factionTiers[1] = 2;
		// Counted: open jobs of a trader (loaded or not). Not counted: a shared job, a finished
		// one, one from the mod's NPC, one without a giver.
		player.QuestJournal.AddQuest(new Quest("job1") { QuestGiverID = 500 });
		// A TurnInReady job from the unloaded giver 501 still counts as open, so job1 and job2
		// make two counted jobs and the check passes.
		player.QuestJournal.quests.Add(new Quest("job2") { QuestGiverID = 501, CurrentState = Quest.QuestState.TurnInReady });
		player.QuestJournal.quests.Add(new Quest("job3") { QuestGiverID = 500, SharedOwnerID = 9 });
		player.QuestJournal.quests.Add(new Quest("job4") { QuestGiverID = 500, CurrentState = Quest.QuestState.Completed });
		player.QuestJournal.quests.Add(new Quest("job5") { QuestGiverID = 600 });
		player.QuestJournal.AddQuest(new Quest("job6"));
		Assert.True(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));
		player.QuestJournal.quests.Add(new Quest("job7") { QuestGiverID = 500 });
		player.QuestJournal.quests.Add(new Quest("job8") { QuestGiverID = 500 });
		player.QuestJournal.quests.Add(new Quest("job9") { QuestGiverID = 500 });
		// job7 to job9 raise the count to five, which leaves no room on the server.
		Assert.False(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));

		// A client allows 3 jobs at tiers 1 and 2.
		player.QuestJournal.quests.RemoveAll(q => q.ID == "job8" || q.ID == "job9");
		// Back at three counted jobs (job1, job2, job7), the server still has room.
		Assert.True(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));
		ConnectionManager.Instance.isServer = false;
		// Three counted jobs already reach that client limit.
		Assert.False(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));
		player.QuestJournal.quests.RemoveAll(q => q.ID == "job1");
		// Dropping job1 leaves two, under the client limit.
		Assert.True(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));
		ConnectionManager.Instance.isServer = true;

		int maxJobs = RebirthVariables.customMaxJobs;
		// A maximum of 0 refuses any new job; the saved value is written back right after.
		RebirthVariables.customMaxJobs = 0;
		Assert.False(Check(new DialogRequirementQuestStatusRebirth(), "", "CanReceive", player, trader));
		RebirthVariables.customMaxJobs = maxJobs;
	}

	[Fact]
	public void RestrictHires_BySettingAndCharismaticNature()
	{
		RebirthVariables.customRestrictHires = "perk";
		// Cleanup empties the static hire list, which other tests also use.
		RebirthManager.Cleanup();
		var player = TestWorld.Start().Spawn<EntityPlayerLocal>(7);
		player.Progression.SetLevel("perkCharismaticNature", 1);
		// With no hires, perk level 1 allows hiring, and the "not" argument inverts the result.
		Assert.True(Check(new DialogRequirementRestrictHiresSDX(), "", "", player));
		Assert.False(Check(new DialogRequirementRestrictHiresSDX(), "", "not", player));

		// Only this player's loaded survivors that are not traders count.
		Hire(7, 101, "survivor");
		Hire(7, 102, "survivor,trader");
		Hire(8, 103, "survivor");
		RebirthManager.AddHire(7, 104, "Gone", "npcGone", default, default, default, default, 0, 0, 0, true);
		// Only entity 101 counts, and perk level 1 has no room for that one hire; level 2 does.
		Assert.False(Check(new DialogRequirementRestrictHiresSDX(), "", "", player));
		player.Progression.SetLevel("perkCharismaticNature", 2);
		Assert.True(Check(new DialogRequirementRestrictHiresSDX(), "", "", player));

		RebirthVariables.customRestrictHires = "nofollowers";
		// nofollowers forbids hiring whatever the perk level.
		Assert.False(Check(new DialogRequirementRestrictHiresSDX(), "", "", player));
		RebirthVariables.customRestrictHires = "none";
		player.Progression.SetLevel("perkCharismaticNature", 0);
		// none allows hiring even with no perk and one counted hire.
		Assert.True(Check(new DialogRequirementRestrictHiresSDX(), "", "", player));
		RebirthVariables.customRestrictHires = "perk";
		// The setting goes back to "perk" and no hires are left behind for other tests.
		RebirthManager.Cleanup();
	}

	/// <summary>
	/// Spawns an EntityAliveV2 with the given tags so it is loaded in the world, then records it as
	/// a hire of playerId.
	/// </summary>
	static void Hire(int playerId, int npcId, string tags)
	{
		var npc = new EntityAliveV2 { entityId = npcId, EntityTags = FastTags<TagGroup.Global>.Parse(tags) };
		GameManager.Instance.World.SpawnEntityInWorld(npc);
		RebirthManager.AddHire(playerId, npcId, "Hire", "npcHire", default, default, default, default, 0, 0, 0, true);
	}
}
