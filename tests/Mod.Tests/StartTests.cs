/*
 * Checks that the mod's Harmony patches are applied at start: the trader speaker plays nothing on
 * open or close.
 */
using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartAppliesPatches_TraderSpeakerStaysSilent()
	{
		var speaker = new BlockSpeakerTrader();
		speaker.PlayOpen(new Vector3i(1, 2, 3));
		speaker.PlayClose(new Vector3i(1, 2, 3));
		Assert.Empty(speaker.SoundsPlayed);
		Assert.Contains(HarmonyLib.Harmony.GetAllPatchedMethods(), m => m.DeclaringType == typeof(BlockSpeakerTrader) && m.Name == "PlayOpen");
	}
}
