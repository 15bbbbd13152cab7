/*
 * Checks dialog requirements on player cvars and progression levels, quest status, special mission
 * offers, time-of-day windows, the blood moon, NPC pickup and hiring, carried items and dropped
 * backpacks. SetTime sets the clock to a chosen hour on a fresh GameManager, and DeclareQuests
 * registers bare quest classes, both in static state that other tests also see. The blood moon
 * test undoes its shared pref and sky flag in a finally block so a failed assertion cannot leak
 * them.
 */
using static TestDialog;
using Xunit;

public class DialogRequirementTests
{
	/// <summary>
	/// Replaces GameManager.Instance and sets the clock to day 4 at hour:minute, at 24000 ticks a
	/// day and 1000 an hour; minutes scale by 1000/60 with integer division, so 21:58 gives 72000 +
	/// 21000 + 966 = 93966.
	/// </summary>
	static void SetTime(int hour, int minute)
	{
		GameManager.Instance = new GameManager();
		GameManager.Instance.World.worldTime = (ulong)(24000 * 3 + hour * 1000 + minute * 1000 / 60);
	}

	/// <summary>
	/// Adds an empty QuestClass for each id to the static registry, overwriting any entry with the
	/// same id.
	/// </summary>
	static void DeclareQuests(params string[] ids)
	{
		foreach (string id in ids)
		{
			QuestClass.s_Quests[id] = new QuestClass { ID = id };
		}
	}

	[Fact]
	public void PlayerLevelAndProgressionComparisons()
	{
		var player = new EntityPlayerLocal();
		player.Buffs.SetCustomVar("$classLevel", 5f);
		// The operator comes straight before the number with no separator: 5 >= 5 holds, 5 > 5
		// does not.
		Assert.True(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", ">=5", player));
		Assert.False(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", ">5", player));
		Assert.True(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", "LTE5", player));
		Assert.False(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", "LT5", player));
		Assert.True(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", "!=4", player));
		// A bare number means equality, and an empty value fails.
		Assert.True(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", "5", player));
		Assert.False(Check(new DialogRequirementHasPlayerLevelRebirth(), "$classLevel", "", player));

		player.Progression.SetLevel("perkMiner", 3);
		// The base level is 3 but the calculated level, with bonuses, is 4; both comparisons below
		// give the same answer for 3 or 4, and only the skill check further down tells them apart.
		player.Progression.GetProgressionValue("perkMiner").calculatedLevel = 4;
		Assert.True(Check(new DialogRequirementHasProgressLevelRebirth(), "perkMiner", ">2", player));
		Assert.False(Check(new DialogRequirementHasProgressLevelRebirth(), "perkMiner", "LT3", player));
		// An empty comparison fails here too.
		Assert.False(Check(new DialogRequirementHasProgressLevelRebirth(), "perkMiner", "", player));

		// The skill check wants the level with bonuses, exactly.
		Assert.True(Check(new DialogRequirementSkillRebirth(), "perkMiner", "4", player));
		Assert.False(Check(new DialogRequirementSkillRebirth(), "perkMiner", "3", player));
	}

	[Fact]
	public void PlayerNotHasQuest_OnlyInProgressCounts()
	{
		DeclareQuests("quest_reqA", "quest_reqB");
		var player = new EntityPlayerLocal();
		// quest_reqA goes in through AddQuest and stays in progress; quest_reqB is added already
		// completed.
		player.QuestJournal.AddQuest(new Quest("quest_reqA"));
		player.QuestJournal.quests.Add(new Quest("quest_reqB") { CurrentState = Quest.QuestState.Completed });
		// The id lookup ignores case, so QUEST_REQA finds the active quest and the requirement
		// fails.
		Assert.False(Check(new DialogRequirementPlayerNotHasQuestRebirth(), "QUEST_REQA", "", player));
		// A completed quest does not count as having it.
		Assert.True(Check(new DialogRequirementPlayerNotHasQuestRebirth(), "quest_reqB", "", player));
		// An id with no declared quest class passes.
		Assert.True(Check(new DialogRequirementPlayerNotHasQuestRebirth(), "quest_undeclared", "", player));
	}

	[Fact]
	public void BristonSpecialMissions_ByLevelUnlockAndActiveQuest()
	{
		DeclareQuests("quest_ZalroDexEventNanos", "quest_ZalroDexMissionBrownPaste", "quest_ZalroDexMissionAmmoMachine");
		// TooltipsShown is static; clearing it lets the count below see only this test's tooltips.
		GameManager.TooltipsShown.Clear();
		var player = new EntityPlayerLocal();
		player.Progression.Level = 10;
		// At level 10 none of the three missions is offered.
		Assert.False(Check(new DialogRequirementShowBristonSpecialMissionsRebirth(), "", "", player));

		// At level 25 only the brown paste mission (level 20) is offered.
		player.Progression.Level = 25;
		Assert.True(Check(new DialogRequirementShowBristonSpecialMissionsRebirth(), "", "", player));
		player.QuestJournal.AddQuest(QuestClass.CreateQuest("quest_ZalroDexMissionBrownPaste"));
		Assert.False(Check(new DialogRequirementShowBristonSpecialMissionsRebirth(), "", "", player));
		// Exactly one tooltip was recorded across these checks.
		Assert.Single(GameManager.TooltipsShown);

		player.QuestJournal.quests.Clear();
		player.Buffs.SetCustomVar("$ZalroDexBrownPasteSchematicUnlocked", 1f);
		// With the brown paste schematic unlocked, nothing is left to offer at level 25.
		Assert.False(Check(new DialogRequirementShowBristonSpecialMissionsRebirth(), "", "", player));
		player.Progression.Level = 50;
		// At level 50 another mission is offered despite the unlock.
		Assert.True(Check(new DialogRequirementShowBristonSpecialMissionsRebirth(), "", "", player));
	}

	[Fact]
	public void IsBetweenTimes_PlainAndWrappingWindows()
	{
		var player = new EntityPlayerLocal();
		SetTime(12, 0);
		// The arguments are start hour, start minute, end hour and end minute; 12:00 lies between
		// 8:00 and 17:30 but not in 22:00 to 6:00.
		Assert.True(Check(new DialogRequirementIsBetweenTimesRebirth(), "", "8,0,17,30", player));
		Assert.False(Check(new DialogRequirementIsBetweenTimesRebirth(), "", "22,0,6,0", player));
		SetTime(17, 45);
		// 17:45 is past the 17:30 end.
		Assert.False(Check(new DialogRequirementIsBetweenTimesRebirth(), "", "8,0,17,30", player));
		SetTime(23, 0);
		// A window that ends earlier than it starts wraps past midnight, so 23:00 is inside 22:00
		// to 6:00.
		Assert.True(Check(new DialogRequirementIsBetweenTimesRebirth(), "", "22,0,6,0", player));
		SetTime(8, 0);
		// The start time itself counts as inside.
		Assert.True(Check(new DialogRequirementIsBetweenTimesRebirth(), "", "8,0,17,30", player));
	}

	[Fact]
	public void IsntBloodMoon_ClosesBeforeTheHorde()
	{
		var player = new EntityPlayerLocal();
		// The blood moon warning pref is set to 8 and removed again in the finally block.
		GamePrefs.Values[EnumGamePrefs.BloodMoonWarning] = 8;
		SetTime(21, 58);
		SkyManager.BloodMoonVisible = false;
		// Without a visible blood moon the dialog stays open even at 21:58.
		Assert.True(Check(new DialogRequirementIsntBloodMoonRebirth(), "", "", player));
		try
		{
			SkyManager.BloodMoonVisible = true;
			// With the blood moon visible, 21:58 closes it, 15:00 leaves it open and 10:00 closes
			// it again.
			Assert.False(Check(new DialogRequirementIsntBloodMoonRebirth(), "", "", player));
			SetTime(15, 0);
			Assert.True(Check(new DialogRequirementIsntBloodMoonRebirth(), "", "", player));
			SetTime(10, 0);
			Assert.False(Check(new DialogRequirementIsntBloodMoonRebirth(), "", "", player));
		}
		finally
		{
			// Both statics go back even if an assertion throws.
			SkyManager.BloodMoonVisible = false;
			GamePrefs.Values.Remove(EnumGamePrefs.BloodMoonWarning);
		}
	}

	[Fact]
	public void NpcCanBePickedUpAndHired()
	{
		EntityClass.list.Add(9101, new EntityClass { entityClassName = "npcPickable" });
		// Only the class with a SpawnBlock property can be picked up; class 9102 has none.
		EntityClass.list[9101].Properties.SetValue("SpawnBlock", "Nurse");
		EntityClass.list.Add(9102, new EntityClass { entityClassName = "npcFixed" });
		var player = new EntityPlayerLocal { entityId = 7 };
		var pickable = new EntityNPC { entityId = 42, entityClass = 9101 };
		var fixedNpc = new EntityNPC { entityId = 43, entityClass = 9102 };
		Assert.True(Check(new DialogRequirementCanPickUp(), "", "", player, pickable));
		Assert.False(Check(new DialogRequirementCanPickUp(), "", "", player, fixedNpc));

		// Without a $Leader cvar the NPC is not hired, and "NOT" inverts the check.
		Assert.False(Check(new DialogRequirementHiredRebirth(), "", "", player, pickable));
		Assert.True(Check(new DialogRequirementHiredRebirth(), "", "NOT", player, pickable));
		pickable.Buffs.SetCustomVar("$Leader", player.entityId);
		// Setting $Leader to the player's entity id, 7, makes it hired; lower-case "not" inverts
		// it too.
		Assert.True(Check(new DialogRequirementHiredRebirth(), "", "", player, pickable));
		Assert.False(Check(new DialogRequirementHiredRebirth(), "", "not", player, pickable));
	}

	[Fact]
	public void PlayerHasItem_CountsBackpackAndToolbelt()
	{
		// TestWorld.Item supplies the item class whose Id builds the stacks below.
		int scrap = TestWorld.Item("resourceScrapIronTest").Id;
		var player = new EntityPlayerLocal();
		Assert.False(Check(new DialogRequirementPlayerHasItemRebirth(), "resourceScrapIronTest", "", player));
		player.bag.AddItem(new ItemStack(new ItemValue(scrap), 3));
		player.inventory.AddItem(new ItemStack(new ItemValue(scrap), 2));
		// Three in the backpack plus two in the toolbelt make five; an empty count asks for at
		// least one.
		Assert.True(Check(new DialogRequirementPlayerHasItemRebirth(), "resourceScrapIronTest", "", player));
		Assert.True(Check(new DialogRequirementPlayerHasItemRebirth(), "resourceScrapIronTest", "5", player));
		// Six is more than the five carried.
		Assert.False(Check(new DialogRequirementPlayerHasItemRebirth(), "resourceScrapIronTest", "6", player));
		// An item name with no class fails.
		Assert.False(Check(new DialogRequirementPlayerHasItemRebirth(), "itemUndeclared", "1", player));
	}

	[Fact]
	public void HasPlayerBackpack_WhenOneWasDropped()
	{
		var player = new EntityPlayerLocal();
		Assert.False(Check(new DialogRequirementHasPlayerBackpackRebirth(), "", "", player));
		// Any recorded dropped backpack position is enough; two are added here.
		player.droppedBackpackPositions.Add(new Vector3i(10, 60, -4));
		player.droppedBackpackPositions.Add(new Vector3i(-300, 61, 12));
		Assert.True(Check(new DialogRequirementHasPlayerBackpackRebirth(), "", "", player));
	}
}
