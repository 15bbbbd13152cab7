using System.Collections.Generic;
using Xunit;

public class PlayerPatchTests
{
	static List<string> Messages(EntityPlayerLocal _player)
	{
		GameManager.Instance.RunCoroutines();
		return GameManager.TooltipsShown.FindAll(t => t.player == _player).ConvertAll(t => t.text);
	}

	[Fact]
	public void LevelExp_RaisesAscensionAndRebirthRanksOnly()
	{
		TestWorld.Start();
		for (int i = 1; i <= 10; i++)
		{
			RebirthVariables.localConstants[$"$varZalroDexAscension{i:00}_Cst"] = i * 5;
			RebirthVariables.localConstants[$"$varZalroDexRebirth{i:00}_Cst"] = i * 3;
		}
		try
		{
			var player = new EntityPlayerLocal();
			player.Progression.SetLevel("ZalroDexAscension", 0);
			player.Progression.SetLevel("ZalroDexRebirth", 0);
			// Level 1 + 11 levels: 12 is in ascension band 2 (10 to 15) and rebirth band 4 (12 to 15).
			player.Progression.AddLevelExp(11000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(12, player.Progression.Level);
			Assert.Equal(2, player.Progression.GetProgressionValue("ZalroDexAscension").Level);
			Assert.Equal(4, player.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			Assert.True(player.Progression.bProgressionStatsChanged && player.bPlayerStatsChanged);
			Assert.Equal(new[] { "miseryPlayerLevel", "miseryRebirth" }, Messages(player));

			// A rank above the band is kept, and the same band says nothing again.
			player.Progression.GetProgressionValue("ZalroDexAscension").Level = 5;
			player.Progression.AddLevelExp(1000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(5, player.Progression.GetProgressionValue("ZalroDexAscension").Level);
			Assert.Equal(4, player.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			Assert.Equal(2, Messages(player).Count);

			// Without the ascension progression neither rank moves.
			var newcomer = new EntityPlayerLocal();
			newcomer.Progression.SetLevel("ZalroDexRebirth", 0);
			newcomer.Progression.AddLevelExp(20000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(0, newcomer.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			Assert.Empty(Messages(newcomer));
		}
		finally
		{
			for (int i = 1; i <= 10; i++)
			{
				RebirthVariables.localConstants.Remove($"$varZalroDexAscension{i:00}_Cst");
				RebirthVariables.localConstants.Remove($"$varZalroDexRebirth{i:00}_Cst");
			}
		}
	}
}
