using Xunit;

public class RebirthUtilitiesTests
{
	static Block TestBlock(string name, int opacity)
	{
		Block block = Block.GetBlockByName(name) ?? Block.Register(name, new Block());
		block.lightOpacity = opacity;
		return block;
	}

	[Fact]
	public void CheckBlockPosition_DoorOpacityFollowsSolidNeighbours()
	{
		var world = new World();
		var stone = new BlockValue(TestBlock("testStone", 255).blockID);
		var glass = new BlockValue(TestBlock("testGlass", 100).blockID);
		var door = new BlockValue(TestBlock("testDoor", 0).blockID);
		var pos = new Vector3i(10, 64, 20);
		world.SetBlockRPC(new Vector3i(10, 63, 20), stone);

		// Door rotation 0, nothing around: open lets no light through, closed does.
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", true));
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", false));
		Assert.Equal(0, door.Block.lightOpacity);

		// A partly transparent x pair is not solid; a solid one gives 255 even for a closed door.
		world.SetBlockRPC(new Vector3i(11, 64, 20), glass);
		world.SetBlockRPC(new Vector3i(9, 64, 20), glass);
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door));
		world.SetBlockRPC(new Vector3i(11, 64, 20), stone);
		world.SetBlockRPC(new Vector3i(9, 64, 20), stone);
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door));
		Assert.Equal(255, door.Block.lightOpacity);

		// The z pair is tried first and wins: 0.
		world.SetBlockRPC(new Vector3i(10, 64, 21), stone);
		world.SetBlockRPC(new Vector3i(10, 64, 19), stone);
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", true));

		// A hatch turned 24..27 skips the neighbours.
		door.rotation = 25;
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "hatch", true));
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "hatch", false));
	}
}
