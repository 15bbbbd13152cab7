/*
 * Each test drives one mod feature through the entry point the game uses, on one specific input,
 * and checks the visible result. The entry point may be a package sent through ConnectionManager,
 * a block callback, a window button or a music update. Tests that change static mod state save it
 * first and put it back in a finally block.
 */
using UnityEngine;
using Xunit;

/// <summary>The first commit's faults, each run from the start on the input that showed it.</summary>
public class FirstCommitFaultTests
{
	/// <summary>
	/// An expression-bodied property, so ConnectionManager.Instance is read on every use rather
	/// than captured once, and follows whatever instance is current in each test.
	/// </summary>
	static ConnectionManager Net => ConnectionManager.Instance;

	[Fact]
	public void UnhideNpc_AtANegativeCoordinate()
	{
		World world = TestWorld.Start();
		// Both x and z are negative and not whole. In this case truncating toward zero (-3.7 to
		// -3) and flooring (-3.7 to -4) give different block coordinates.
		var miner = NetPackageTests.HiddenNpc(world, 64, new Vector3(-3.7f, 60f, -3.2f), true);
		// The package carries the miner's exact position; removal of the hidden custom variable
		// shows the handler matched the NPC standing there.
		Net.SendPackage(new NetPackageUnhideNPC().Setup("mine", miner.position));
		Assert.False(miner.Buffs.HasCustomVar("$FR_NPC_Hidden"));
	}

	[Fact]
	public void LightLevels_AnotherBlockThereIsLeftAlone()
	{
		World world = TestWorld.Start();
		var pos = new Vector3i(5, 3, 5);
		world.blocks[pos] = new BlockValue(TestWorld.Block<Block>("testStone").blockID);
		// Record.Exception returns null when the lambda completes, so this only requires that
		// handling the package throws nothing; no light values are checked.
		Assert.Null(Record.Exception(() => Net.SendPackage(new NetPackageGetLightLevelsRebirth().Setup(0, pos))));
	}

	[Fact]
	public void EntityTypeLookup_FindsTheHostsClasses()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombie>(1);
		// The revenge target is a vehicle, so the chase task can only start if its configured type
		// name resolves to the host game's EntityVehicle class.
		zombie.SetRevengeTarget(world.Spawn<EntityVehicle>(2));
		Assert.True(EntityTests.ChaseTask(zombie, "EntityVehicle,20").CanExecute());
	}

	[Fact]
	public void SpawnVehicle_TakesTheDurabilityItCarries()
	{
		World world = TestWorld.Start();
		// Registers a class under an id the test removes again, so the spawn package can resolve
		// the name vehicleTestVan to EntityVehicleRebirth.
		EntityClass.list.Add(9403, new EntityClass { entityClassName = "vehicleTestVan", classname = typeof(EntityVehicleRebirth) });
		var pos = new Vector3i(12, 1, 30);
		world.SetBlockRPC(pos, new BlockValue(BlockTests.VanBlock().blockID));
		var wreck = (TileEntityDriveableLootContainer)world.GetTileEntity(pos);
		Net.SendToServer(new NetPackageSpawnVehicleRebirth().Setup("vehicleTestVan", wreck.itemValues, pos.x, pos.y, pos.z, wreck.Durability, 1));
		// Runs queued coroutines so any spawn work the handler deferred finishes before the entity
		// list is searched.
		GameManager.Instance.RunCoroutines();
		EntityClass.list.Remove(9403);
		var van = (EntityVehicleRebirth)world.Entities.list.Find(e => e.entityClass == 9403);
		// Compares both values in one tuple: body durability must equal the wreck's, and the
		// maximum must be 1000.
		Assert.Equal((wreck.Durability, 1000f), (van.bodyDurability, van.maxBodyDurability));
	}

	[Fact]
	public void SleepingBag_RemovingTheBedRemovesItsObserver()
	{
		World world = TestWorld.Start();
		BlockSleepingBag bag = TestWorld.Block<BlockSleepingBag>("sleepingBag");
		BlockSiblingRemove sibling = TestWorld.Block<BlockSiblingRemove>("bedSibling");
		try
		{
			// Places a bag at (10, 5, 10); the sibling removed next is at (10, 5, 11), one block
			// along z, and removing it must drop the observer the bag added.
			bag.PlaceBlock(world, new BlockPlacement.Result { blockPos = new Vector3i(10, 5, 10), blockValue = new BlockValue(bag.blockID) }, null);
			sibling.OnBlockRemoved(world, null, new Vector3i(10, 5, 11), new BlockValue(sibling.blockID));
			Assert.Empty(GameManager.Instance.chunkObservers);

			// A client's bed: the server adds its observer.
			Net.isServer = false;
			bag.PlaceBlock(world, new BlockPlacement.Result { blockPos = new Vector3i(0, 5, 0), blockValue = new BlockValue(bag.blockID) }, null);
			sibling.OnBlockRemoved(world, null, new Vector3i(0, 5, 1), new BlockValue(sibling.blockID));
			Assert.Empty(GameManager.Instance.chunkObservers);
		}
		finally
		{
			// Clears the static observer reference so later tests start without one.
			RebirthVariables.chunkObserver = null;
		}
	}

	[Fact]
	public void RandomItemRefresh_TakesTheDiscountedCost()
	{
		RebirthVariables.randomWeapons.Clear();
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		XUiController window = TestUI.Window(xui, "RandomItemRebirth");
		XUiControllerTests.Carry(player, "geneticBlueprintCharisma", 15);
		foreach (string item in new[] { "casinoCoin", "geneticBlueprintStrength", "geneticBlueprintDexterity" })
		{
			TestWorld.Item(item);
		}
		player.Progression.SetLevel("perkBetterBarter", 5);
		(bool initiated, float check) = (RebirthVariables.randomWeaponInitiated, RebirthVariables.randomWeaponUpdateCheck);
		try
		{
			xui.playerUI.windowManager.Open("RandomItemRebirth", true);
			Assert.Equal("12", TestUI.Text(window, "lblRefreshCost"));
			TestUI.OwnRandom(() => window.GetChildById("btnRefresh").Pressed(0));
			// The press must charge the discounted 12 shown in the label: 15 carried minus 12
			// leaves 3.
			Assert.Equal(3, RebirthUtilities.numItems(ItemClass.GetItem("geneticBlueprintCharisma"), player));
		}
		finally
		{
			RebirthVariables.randomWeapons.Clear();
			(RebirthVariables.randomWeaponInitiated, RebirthVariables.randomWeaponUpdateCheck) = (initiated, check);
		}
	}

	[Fact]
	public void ManageNpcsCancel_ClosesTheWindow()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		windows.Open("ManageNPCs", true);
		TestUI.Window(xui, "ManageNPCs").GetChildById("btnCancel").Pressed(0);
		Assert.False(windows.IsWindowOpen("ManageNPCs"));
	}

	[Fact]
	public void AudioObjectInit_MissingClipInThePurge()
	{
		string scenario = RebirthVariables.customScenario;
		RebirthVariables.customScenario = "purge";
		EnvironmentAudioManager.Instance = new GameObject("environment").AddComponent<EnvironmentAudioManager>();
		EnvironmentAudioManager.sourceSounds = new GameObject("sourceSounds");
		try
		{
			AudioObject sound = AudioPatchTests.Sound("crows");
			// The first clip slot is null; Init must skip it and still build one source for the
			// clip named crow.
			sound.audioClips = new[] { null, new AudioClip { name = "crow" } };
			sound.Init();
			Assert.Equal(new[] { "crow" }, sound.runtimeAudioSrcs.ConvertAll(src => src.name));
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
		}
	}

	[Fact]
	public void MusicStop_LeavesTheCassetteStopped()
	{
		AudioPatchTests.ResetMusic();
		BackgroundMusicMono music = AudioPatchTests.StartMusic();
		AudioSource source = RebirthVariables.audioSource;
		source.clip = new AudioClip { name = "Menu2" };
		source.Play();
		RebirthVariables.currentVolume = 1f;
		GameStats.Values[EnumGameStats.GameState] = 1;
		try
		{
			// After mode 3 and two updates, the source must be stopped and the mode reset to -1,
			// so the second frame did not start the cassette again.
			RebirthVariables.musicMode = 3;
			music.Update();
			music.Update();
			Assert.False(source.isPlaying);
			Assert.Equal(-1, RebirthVariables.musicMode);
		}
		finally
		{
			GameStats.Values.Remove(EnumGameStats.GameState);
			RebirthVariables.musicMode = -1;
		}
	}

	[Fact]
	public void PreviewInformation_TheLayoutFillsThePage()
	{
		string jumpstart = RebirthVariables.customJumpstart;
		RebirthVariables.customJumpstart = "none";
		TestWorld.Item("ZalroDexClassBookGeneric");
		TestWorld.Item("meleeToolRepairT0StoneAxe").HasQuality = true;
		TestWorld.Item("meleeToolShovelT0StoneShovel").HasQuality = true;
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		XUiController window = TestUI.Window(xui, "PreviewInformationRebirth");

		windows.Open("PreviewInformationRebirth", true, false, true);
		window.RefreshBindings();
		Assert.Equal((new Vector2i(-450, 350), new Vector2i(900, 300), "393"), (window.ViewComponent.Position, window.GetChildById("imagePreview").ViewComponent.Size, window.GetChildById("descriptionText").ViewComponent.Attributes["height"]));
		// Pressing OK must close the window and give the player one of each of the three
		// registered items.
		window.GetChildById("btnOk").Pressed(0);
		RebirthVariables.customJumpstart = jumpstart;
		Assert.False(windows.IsWindowOpen("PreviewInformationRebirth"));
		Assert.All(new[] { "ZalroDexClassBookGeneric", "meleeToolRepairT0StoneAxe", "meleeToolShovelT0StoneShovel" }, item => Assert.Equal(1, RebirthUtilities.numItems(ItemClass.GetItem(item), player)));
	}
}
