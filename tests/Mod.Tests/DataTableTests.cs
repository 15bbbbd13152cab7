/*
 * Runs RebirthUtilities and the class HUD against the static tables in RebirthVariables, setting
 * PercUnit values directly in localVariables. Each test takes a restore action from
 * TestWorld.KeepProgressTables before it changes those tables and calls it in finally, so later
 * tests see them as they were.
 */
using System.Linq;
using Xunit;

/// <summary>The jobs that run on the mod's own tables (RebirthVariables), as they stand from the start.</summary>
public class DataTableTests
{
	[Fact]
	public void ClassLevelUp_GivesTheLevelsBlueprintsAndStopsAtTheClassMaximum()
	{
		RebirthVariables.customScenario = "none";
		var player = TestWorld.Start().Spawn<EntityPlayerLocal>(7);
		player.Progression.SetLevel("zalrodexatthunter", 1);
		player.Progression.SetLevel("ZalroDexPerkSpears", 0);
		player.Progression.SetLevel("ZalroDexPerkBows", 0);
		var strength = new ItemValue(TestWorld.Item("geneticBlueprintStrength").Id);
		var dexterity = new ItemValue(TestWorld.Item("geneticBlueprintDexterity").Id);
		System.Action restore = TestWorld.KeepProgressTables();
		// A PercUnit of 2.5 lifts the hunter class from 1 to 2, raises the spears and bows perks
		// to 1, and puts ten strength and ten dexterity blueprints in the bag.
		RebirthVariables.localVariables["$varZalroDexHunterPercUnit"] = 2.5f;
		try
		{
			RebirthUtilities.ProcessAttribute(player, "$varZalroDexHunterPercUnit");
			Assert.Equal(2, player.Progression.GetProgressionValue("zalrodexatthunter").Level);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkSpears").Level);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkBows").Level);
			Assert.Equal((10, 10), (player.bag.GetItemCount(strength), player.bag.GetItemCount(dexterity)));

			// At its maximum, 10, the class rises no more and gives nothing.
			player.Progression.SetLevel("zalrodexatthunter", 10);
			RebirthVariables.localVariables["$varZalroDexHunterPercUnit"] = 11.5f;
			RebirthUtilities.ProcessAttribute(player, "$varZalroDexHunterPercUnit");
			Assert.Equal(10, player.Progression.GetProgressionValue("zalrodexatthunter").Level);
			Assert.Equal(10, player.bag.GetItemCount(strength));
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void ClassHud_DuringTheClassQuest_ShowsTheBookFragmentsProgress()
	{
		RebirthVariables.customScenario = "none";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		XUiController hud = TestUI.Window(xui, "ClassHUDRebirth");
		player.Buffs.SetCustomVar("$FR_SelectedClass", RebirthVariables.localClasses["Hunter"]);
		player.QuestJournal.quests.Add(new Quest("quest_BasicSurvival_Hunter"));
		player.Buffs.SetCustomVar("$varZalroDexRampageMax_Cst", 0f);
		player.Buffs.SetCustomVar("$varZalroDexTheyGrowStrongerKills_Cst", 0f);
		System.Action restore = TestWorld.KeepProgressTables();
		RebirthVariables.RefreshConstants(player);
		// Every expertise and genetics PercUnit is zeroed first, so only the three set below
		// decide the fragments.
		foreach (string progress in RebirthVariables.localExpertise.Keys.Concat(RebirthVariables.localGenetics.Keys))
		{
			RebirthVariables.localVariables["$varZalroDex" + progress + "PercUnit"] = 0f;
		}
		// The spear book comes with the second step of spear crafting (level 6), the hunter's
		// ranged book with the first step of bows or pipe rifles done (level 5): the better counts.
		RebirthVariables.localVariables["$varZalroDexSpearsPercUnit"] = 3f;
		RebirthVariables.localVariables["$varZalroDexBowsPercUnit"] = 4f;
		RebirthVariables.localVariables["$varZalroDexPipeRiflePercUnit"] = 2.5f;
		// cycleArea1 is pinned to 0 while the window opens and is put back afterwards.
		float cycle = RebirthVariables.cycleArea1;
		RebirthVariables.cycleArea1 = 0f;
		try
		{
			xui.playerUI.windowManager.Open("ClassHUDRebirth", false);
			// Melee 50% matches spears at 3 of 6; ranged 80% is bows at 4 of 5, which beats pipe
			// rifles at 2.5 of 5.
			Assert.Equal(new[] { "50%", "80%" }, new[] { "meleeBookFragmentPerc", "rangedBookFragmentPerc" }.Select(binding => TestUI.Binding(hud, binding)));
		}
		finally
		{
			RebirthVariables.cycleArea1 = cycle;
			restore();
		}
	}
}
