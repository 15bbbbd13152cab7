using System.Linq;
using Xunit;

public class BlockTests
{
	static T Register<T>(string name, T block, params (string key, string value)[] properties) where T : Block
	{
		foreach (var (key, value) in properties)
		{
			block.Properties.SetValue(key, value);
		}
		return Block.Register(name, block);
	}

	[Fact]
	public void TimedBlock_BeepsSixTimesThenExplodes()
	{
		World world = TestWorld.Start();
		var timed = Register("timedTestCharge", new BlockTimedBlockRebirth(), ("Duration", "2"));
		var pos = new Vector3i(18, 2, 3);
		world.SetBlockRPC(pos, new BlockValue(timed.blockID));
		Assert.IsType<TileEntityTimedBlockRebirth>(world.GetTileEntity(pos));

		world.GetWBT().Advance(7 * 20);
		Assert.Equal(6, GameManager.Instance.SoundsPlayed.Count(s => s.sound == "charge_beep"));
		Assert.Empty(GameManager.Instance.Explosions);

		world.GetWBT().Advance(20);
		Assert.Single(GameManager.Instance.Explosions);
		Assert.True(world.GetBlock(pos).isair);
		Assert.Null(world.GetTileEntity(pos));

		Assert.True(timed.UpdateTick(world, 0, new Vector3i(0, 9, 0), new BlockValue(timed.blockID), false, 0UL, null));
		Assert.Empty(world.GetWBT().Scheduled);
	}

	[Fact]
	public void TempBlock_ClearsItself_BillboardAlsoItsFourNeighbours()
	{
		World world = TestWorld.Start();
		var plain = Register("tempTestWall", new BlockTempBlockRebirth(), ("Duration", "3"));
		var billboard = Register("ZalroDexTemporaryDefenseBlock:billboard", new BlockTempBlockRebirth(), ("Duration", "3"));
		var post = Register("tempTestPost", new Block());
		var wall = new Vector3i(40, 1, 40);
		var board = new Vector3i(10, 1, 10);
		var neighbours = new[] { new Vector3i(8, 1, 10), new Vector3i(12, 1, 10), new Vector3i(10, 1, 8), new Vector3i(10, 1, 12), new Vector3i(42, 1, 40) };
		foreach (var n in neighbours)
		{
			world.SetBlockRPC(n, new BlockValue(post.blockID));
		}
		world.SetBlockRPC(wall, new BlockValue(plain.blockID));
		world.SetBlockRPC(board, new BlockValue(billboard.blockID));

		world.GetWBT().Advance(40);
		Assert.False(world.GetBlock(board).isair);
		world.GetWBT().Advance(20);
		Assert.True(world.GetBlock(wall).isair);
		Assert.True(world.GetBlock(board).isair);
		Assert.Null(world.GetTileEntity(board));
		Assert.All(neighbours.Take(4), n => Assert.True(world.GetBlock(n).isair));
		Assert.Equal(post.blockID, world.GetBlock(neighbours[4]).type);
	}

	[Fact]
	public void Feeder_ReadsItsPropertiesAndTicksOnItsRate()
	{
		var feeder = Register("feederTest", new BlockFeedRebirth(), ("UpdateRate", "2.5"), ("MaxEntityRange", "4"), ("NestResourceQuantity", "2.9"));
		Assert.Equal(50UL, feeder.GetTickRate());
		Assert.Equal(4f, feeder.maxRange);
		Assert.Equal(2, feeder.numNestResourceQuantity);
		Assert.Equal("ZalroDexWoodStick", feeder.strNestResource);
		Assert.Equal(100UL, Register("feederDefault", new BlockFeedRebirth()).GetTickRate());
	}
}
