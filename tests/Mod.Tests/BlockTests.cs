/*
 * Exercises the mod's block classes inside a TestWorld: each test registers a block, and sometimes
 * its item, from property pairs, places it with SetBlockRPC, then drives time through the world's
 * WBT scheduler with Advance. It then reads back blocks, tile entities, sounds, explosions and
 * sent packages. Pickup tests call OnBlockActivated with "take" and then RunCoroutines, because
 * removal and the item grant only show once the queued coroutines have run. VanBlock and
 * SavedAndLoaded are shared helpers, the second round-tripping any tile entity through a
 * persistency stream.
 */
using System.Linq;
using Xunit;

public class BlockTests
{
	[Fact]
	public void TimedBlock_BeepsSixTimesThenExplodes()
	{
		World world = TestWorld.Start();
		var timed = TestWorld.Block<BlockTimedBlockRebirth>("timedTestCharge", ("Duration", "2"));
		var pos = new Vector3i(18, 2, 3);
		world.SetBlockRPC(pos, new BlockValue(timed.blockID));
		Assert.IsType<TileEntityTimedBlockRebirth>(world.GetTileEntity(pos));

		// With Duration 2, 140 ticks give six charge_beep sounds and still no explosion; the next
		// 20 ticks set it off and leave air with no tile entity.
		world.GetWBT().Advance(7 * 20);
		Assert.Equal(6, GameManager.Instance.SoundsPlayed.Count(s => s.sound == "charge_beep"));
		Assert.Empty(GameManager.Instance.Explosions);

		world.GetWBT().Advance(20);
		Assert.Single(GameManager.Instance.Explosions);
		Assert.True(world.GetBlock(pos).isair);
		Assert.Null(world.GetTileEntity(pos));

		// Ticking the timed block at a spot where nothing was placed still returns true and
		// schedules nothing.
		Assert.True(timed.UpdateTick(world, 0, new Vector3i(0, 9, 0), new BlockValue(timed.blockID), false, 0UL, null));
		Assert.Empty(world.GetWBT().Scheduled);
	}

	[Fact]
	public void TempBlock_ClearsItself_BillboardAlsoItsFourNeighbours()
	{
		World world = TestWorld.Start();
		var plain = TestWorld.Block<BlockTempBlockRebirth>("tempTestWall", ("Duration", "3"));
		var billboard = TestWorld.Block<BlockTempBlockRebirth>("ZalroDexTemporaryDefenseBlock:billboard", ("Duration", "3"));
		var post = TestWorld.Block<Block>("tempTestPost");
		var wall = new Vector3i(40, 1, 40);
		var board = new Vector3i(10, 1, 10);
		// The first four posts sit two cells off the billboard along x and z; the fifth sits two
		// cells off the plain wall, which shows the plain block clears only itself.
		var neighbours = new[] { new Vector3i(8, 1, 10), new Vector3i(12, 1, 10), new Vector3i(10, 1, 8), new Vector3i(10, 1, 12), new Vector3i(42, 1, 40) };
		foreach (var n in neighbours)
		{
			world.SetBlockRPC(n, new BlockValue(post.blockID));
		}
		world.SetBlockRPC(wall, new BlockValue(plain.blockID));
		world.SetBlockRPC(board, new BlockValue(billboard.blockID));

		// With Duration 3 the blocks still stand after 40 ticks and are gone after 60.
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
		var feeder = TestWorld.Block<BlockFeedRebirth>("feederTest", ("UpdateRate", "2.5"), ("MaxEntityRange", "4"), ("NestResourceQuantity", "2.9"));
		// UpdateRate 2.5 becomes a tick rate of 50 and an absent UpdateRate gives 100;
		// NestResourceQuantity 2.9 is cut down to 2, and the nest resource defaults to
		// ZalroDexWoodStick.
		Assert.Equal(50UL, feeder.GetTickRate());
		Assert.Equal(4f, feeder.maxRange);
		Assert.Equal(2, feeder.numNestResourceQuantity);
		Assert.Equal("ZalroDexWoodStick", feeder.strNestResource);
		Assert.Equal(100UL, TestWorld.Block<BlockFeedRebirth>("feederDefault").GetTickRate());
	}

	/// <summary>
	/// Spawns entity 1 as the local player with an empty inventory, so pickups have somewhere to
	/// land.
	/// </summary>
	static EntityPlayerLocal Player(World world)
	{
		var player = world.Spawn<EntityPlayerLocal>(1);
		player.inventory = new Inventory();
		return player;
	}

	[Fact]
	public void FarmPlot_CollectsRainUpToItsMaximum_AndIsTaken()
	{
		World world = TestWorld.Start();
		WeatherManager.Instance = new WeatherManager();
		WeatherManager.forceRain = -1f;
		var plot = TestWorld.Block<BlockFarmPlotRebirth>("farmPlotTest", ("TickRate", "3"), ("WaterMax", "2"), ("TakeDelay", "1"));
		var item = TestWorld.Item("farmPlotTest");
		var player = Player(world);
		var pos = new Vector3i(3, 2, 3);
		world.SetBlockRPC(pos, new BlockValue(plot.blockID));
		var te = Assert.IsType<TileEntityFarmPlotRebirth>(world.GetTileEntity(pos));

		// At forceRain -1, sixty ticks add no water, and at 0.3 they add one; back at -1, a
		// rainfall of 0.5 with temperature 20 brings the count to the WaterMax of 2 over 120 ticks
		// and no further.
		world.GetWBT().Advance(60);
		Assert.Equal(0, te.waterCount);
		WeatherManager.forceRain = 0.3f;
		world.GetWBT().Advance(60);
		Assert.Equal(1, te.waterCount);
		WeatherManager.forceRain = -1f;
		WeatherManager.Instance.temperature = 20f;
		WeatherManager.Instance.rainfall = 0.5f;
		world.GetWBT().Advance(120);
		Assert.Equal(2, te.waterCount);
		Assert.Equal(3, ConnectionManager.Instance.Sent.Count(p => p.package is NetPackageUpdateFarmPlotRebirth));

		// Only take succeeds; the block and tile entity vanish and one farm plot item reaches the
		// inventory once the coroutines run.
		Assert.False(plot.OnBlockActivated("cancel", world, 0, pos, world.GetBlock(pos), player));
		Assert.True(plot.OnBlockActivated("take", world, 0, pos, world.GetBlock(pos), player));
		GameManager.Instance.RunCoroutines();
		Assert.True(world.GetBlock(pos).isair);
		Assert.Null(world.GetTileEntity(pos));
		Assert.Equal(1, player.inventory.GetItemCount(new ItemValue(item.Id)));
	}

	[Fact]
	public void HamRadio_OpensFollowers_TakenOutsideTraderAreas_TurnsIntoItsDowngrade()
	{
		World world = TestWorld.Start();
		var radio = TestWorld.Block<BlockHamRadio>("hamRadioTest", ("canPickUpBlock", "false"), ("TakeDelay", "2"));
		var broken = TestWorld.Block<Block>("hamRadioBrokenTest");
		TestWorld.Item("hamRadioTest");
		var player = Player(world);
		var pos = new Vector3i(40, 2, 40);
		world.SetBlockRPC(pos, new BlockValue(radio.blockID));
		// The second command shows disabled, yet take still works below through OnBlockActivated.
		var cmds = radio.GetBlockActivationCommands(world, world.GetBlock(pos), 0, pos, player);
		Assert.True(cmds[0].enabled);
		Assert.False(cmds[1].enabled);

		Assert.True(radio.OnBlockActivated("TeleportHires", world, 0, pos, world.GetBlock(pos), player));
		Assert.Contains("ManageNPCs", LocalPlayerUI.GetUIForPlayer(player).windowManager.OpenWindows);

		// A trader area around the radio makes take return false; clearing the list lets it
		// through.
		world.TraderAreas.Add(new TraderArea(new Vector3i(30, 0, 30), new Vector3i(20, 20, 20)));
		Assert.False(radio.OnBlockActivated("take", world, 0, pos, world.GetBlock(pos), player));
		world.TraderAreas.Clear();
		Assert.True(radio.OnBlockActivated("take", world, 0, pos, world.GetBlock(pos), player));
		GameManager.Instance.RunCoroutines();
		Assert.True(world.GetBlock(pos).isair);

		// On trigger the block turns into DowngradeBlock and keeps the placed rotation, here 2.
		world.SetBlockRPC(pos, new BlockValue(radio.blockID) { rotation = 2 });
		radio.DowngradeBlock = new BlockValue(broken.blockID);
		radio.OnTriggered(player, world, 0, pos, world.GetBlock(pos), new System.Collections.Generic.List<BlockChangeInfo>(), new BlockTrigger());
		Assert.Equal(broken.blockID, world.GetBlock(pos).type);
		Assert.Equal(2, world.GetBlock(pos).rotation);
	}

	[Fact]
	public void ElectricWire_TakenOnlyOnOwnLand_FromAnyOfItsCells()
	{
		World world = TestWorld.Start();
		var wire = TestWorld.Block<BlockElectricWireSDX>("wireTest", ("TakeDelay", "1"));
		TestWorld.Item("wireTest");
		var player = Player(world);
		var pos = new Vector3i(8, 4, 8);
		world.SetBlockRPC(pos, new BlockValue(wire.blockID));
		// Take stays disabled until a land claim owned by the persistent local player is added
		// near the wire.
		Assert.False(wire.GetBlockActivationCommands(world, world.GetBlock(pos), 0, pos, player)[1].enabled);
		world.landClaims.Add((new Vector3i(0, 4, 0), GameManager.Instance.GetPersistentLocalPlayer()));
		Assert.True(wire.GetBlockActivationCommands(world, world.GetBlock(pos), 0, pos, player)[1].enabled);

		// A child cell one above, pointing back with parent offset (0,-1,0), takes the whole wire
		// at pos when activated.
		var child = new BlockValue(wire.blockID) { ischild = true, parent = new Vector3i(0, -1, 0) };
		Assert.True(wire.OnBlockActivated("take", world, 0, pos + Vector3i.up, child, player));
		GameManager.Instance.RunCoroutines();
		Assert.True(world.GetBlock(pos).isair);
	}

	/// <summary>A car wreck block (the mod's car slots, whose part items name their slot) whose placeable item gives 1000 health.</summary>
	internal static BlockVehicleRebirth VanBlock()
	{
		// Each Car slot's part item gets a VehicleSlot property naming that slot.
		foreach (RepairableVehicleSlotsEnum slot in RebirthVariables.localVehicleTypes["Car"])
		{
			TestWorld.Item(RebirthVariables.localVehicleParts[slot].itemName).Properties.SetValue("VehicleSlot", slot.ToString());
		}
		TestWorld.Item("vehicleTestVanPlaceable").Effects[(PassiveEffects.HealthMax, "")] = 1000f;
		// Repaired percentages of 0.25 to 0.75 of the 1000 maximum give the 250 to 750 durability
		// range checked below.
		return TestWorld.Block<BlockVehicleRebirth>("vehicleTestVanBlock", ("VehicleType", "Car"), ("vehicle_entity_class", "vehicleTestVan"), ("spawn_min_repaired_percent", "0.25"), ("spawn_max_repaired_percent", "0.75"));
	}

	[Fact]
	public void VehicleBlock_ItsContainerKeepsTheVehiclesPartsDurabilityAndHealth()
	{
		World world = TestWorld.Start();
		var pos = new Vector3i(12, 1, 30);
		world.SetBlockRPC(pos, new BlockValue(VanBlock().blockID));
		var te = Assert.IsType<TileEntityDriveableLootContainer>(world.GetTileEntity(pos));
		Assert.Equal(1000f, te.vehicleHealth);
		Assert.Equal(1000f, te.maxDurability);
		Assert.InRange(te.Durability, 250f, 750f);
		Assert.Equal(7, te.GetRepairableVehicleParts().Length);

		te.GasPerc = 0.4f;
		te.RRTirePerc = 0.9f;
		// Only two values are given; the round trip is checked on the first one's quality of 3.
		te.SetRepairableVehicleParts(new[] { new ItemValue(ItemClass.GetItemClass("resourceBattery").Id) { Quality = 3 }, ItemValue.None });
		var copy = SavedAndLoaded(te);
		Assert.Equal((te.Durability, te.vehicleHealth, 0.4f, 0.9f), (copy.Durability, copy.vehicleHealth, copy.GasPerc, copy.RRTirePerc));
		Assert.Equal(3, copy.itemValues[0].Quality);

		// Reading an empty stream does not throw and leaves the health at 0.
		var broken = new TileEntityDriveableLootContainer(null);
		broken.read(new PooledBinaryReader(new System.IO.MemoryStream(new byte[0])), TileEntity.StreamModeRead.Persistency);
		Assert.Equal(0f, broken.vehicleHealth);
	}

	/// <summary>
	/// Writes in persistency mode, rewinds, builds a fresh T through a constructor taking a Chunk,
	/// and reads back; read must consume exactly the bytes that write produced.
	/// </summary>
	static T SavedAndLoaded<T>(T saved) where T : TileEntity
	{
		var stream = new System.IO.MemoryStream();
		saved.write(new PooledBinaryWriter(stream), TileEntity.StreamModeWrite.Persistency);
		stream.Position = 0;
		var loaded = (T)System.Activator.CreateInstance(typeof(T), new Chunk());
		loaded.read(new PooledBinaryReader(stream), TileEntity.StreamModeRead.Persistency);
		Assert.Equal(stream.Length, stream.Position);
		return loaded;
	}

	[Fact]
	public void TileEntities_KeepTheirStateThroughSaveAndLoad()
	{
		var plot = SavedAndLoaded(new TileEntityFarmPlotRebirth(new Chunk()) { waterCount = 3, waterMax = 9 });
		Assert.Equal((3, 9), (plot.waterCount, plot.waterMax));
		Assert.Equal(5, SavedAndLoaded(new TileEntityWaterTankRebirth(new Chunk()) { waterCount = 5 }).waterCount);
		Assert.Equal(7, SavedAndLoaded(new TileEntityManualLightRebirth(new Chunk()) { powerCount = 7 }).powerCount);
		Assert.Equal(11UL, SavedAndLoaded(new TileEntityChickenCoopRebirth(new Chunk()) { AccumulatedTicks = 11 }).AccumulatedTicks);
		Assert.Equal(2, SavedAndLoaded(new TileEntityTimedBlockRebirth(new Chunk()) { duration = 2 }).duration);
	}
}
