using UnityEngine;
using Xunit;

public class AudioPatchTests
{
	[Fact]
	public void TraderMusic_OnlyWithCustomTraders()
	{
		var world = new World();
		world.TraderAreas.Add(new TraderArea(new Vector3i(0, 0, 0), new Vector3i(10, 10, 10)));
		var player = new EntityPlayerLocal { position = new Vector3(5f, 1f, 5f) };
		world.SpawnEntityInWorld(player);
		var tracker = new DynamicMusic.PlayerTracker { player = player };
		try
		{
			Assert.True(tracker.determineTrader());
			player.position = new Vector3(50f, 1f, 5f);
			Assert.False(tracker.determineTrader());

			RebirthVariables.customTraders = false;
			player.position = new Vector3(5f, 1f, 5f);
			Assert.False(tracker.determineTrader());
		}
		finally
		{
			RebirthVariables.customTraders = true;
		}
	}
}
