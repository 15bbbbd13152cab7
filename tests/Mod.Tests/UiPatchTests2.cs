using System.Collections.Generic;
using Xunit;

public class UiPatchTests2
{
	static ProgressionClass.DisplayData Perk(EntityPlayerLocal _player, string _perk, int _level, bool _hasQuality, params int[] _qualityStarts)
	{
		_player.Progression.SetLevel(_perk, _level);
		return new ProgressionClass.DisplayData { Owner = new ProgressionClass { Name = _perk }, QualityStarts = _qualityStarts, HasQuality = _hasQuality };
	}

	static List<categoryCrafting> Tiers(string _perk, params (float category, int crafting)[] _tiers)
	{
		var levels = new List<craftingLevels>();
		foreach ((float category, int crafting) in _tiers)
		{
			levels.Add(new craftingLevels(category, crafting));
		}
		return new List<categoryCrafting> { new categoryCrafting(_perk, levels) };
	}

	[Fact]
	public void SkillCraftingInfoEntry_ShowsTheCategoryProgressTowardTheNextTier()
	{
		XUi xui = UiPatchTests.Xui(out EntityPlayerLocal player);
		RebirthVariables.localOtherCrafting["Harvesting"] = Tiers("craftingHarvestingTools", (5, 10), (15, 20), (30, 30));
		RebirthVariables.localGeneticsCrafting["Strength"] = Tiers("craftingMedical", (2, 1), (4, 2));
		RebirthVariables.localExpertiseCrafting["DeployableTurrets"] = Tiers("craftingTurrets", (5, 10), (15, 20), (30, 30));
		RebirthVariables.localVariables["$varZalroDexHarvestingPercUnit"] = 10;
		RebirthVariables.localVariables["$varZalroDexDeployableTurretsPercUnit"] = 20;
		RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 3;
		RebirthVariables.localVariables["$varZalroDexTechnogeekPercUnit"] = 2.5f;
		RebirthVariables.localConstants["$varZalroDexDeployableTurretsLvl"] = 2;
		RebirthVariables.localConstants["$varZalroDexTechnogeekLvl"] = 2;
		try
		{
			var entry = new XUiC_SkillCraftingInfoEntry { xui = xui, data = Perk(player, "craftingHarvestingTools", 10, true, 10, 20, 30) };
			Assert.Equal("[8fbd84]20[-]%", UiPatchTests.Binding(entry, "nextpoints"));
			Assert.Equal("True", UiPatchTests.Binding(entry, "notcomplete"));
			player.Progression.SetLevel("craftingHarvestingTools", 0);
			RebirthVariables.localVariables["$varZalroDexHarvestingPercUnit"] = 3;
			Assert.Equal("[8fbd84]10[-]%", UiPatchTests.Binding(entry, "nextpoints"));

			entry.data = Perk(player, "craftingTurrets", 20, true, 10, 20, 30);
			Assert.Equal("[d1cd84]CLASS[-]: 50%", UiPatchTests.Binding(entry, "nextpoints"));
			entry.data = Perk(player, "craftingMedical", 1, false, 1, 2);
			Assert.Equal("", UiPatchTests.Binding(entry, "nextpoints", "kept"));
			entry.data = Perk(player, "craftingFood", 3, true, 5);
			Assert.Equal("3/5", UiPatchTests.Binding(entry, "nextpoints"));

			entry.data = null;
			Assert.Equal("false", UiPatchTests.Binding(entry, "notcomplete"));
			Assert.Equal("", UiPatchTests.Binding(entry, "nextpoints", "kept"));
			Assert.Equal("kept", UiPatchTests.Binding(entry, "othertext", "kept"));
		}
		finally
		{
			RebirthVariables.localOtherCrafting.Remove("Harvesting");
			RebirthVariables.localGeneticsCrafting.Remove("Strength");
			RebirthVariables.localExpertiseCrafting.Remove("DeployableTurrets");
			foreach (string key in new[] { "Harvesting", "DeployableTurrets", "Strength", "Technogeek" })
			{
				RebirthVariables.localVariables.Remove("$varZalroDex" + key + "PercUnit");
				RebirthVariables.localConstants.Remove("$varZalroDex" + key + "Lvl");
			}
		}
	}
}
