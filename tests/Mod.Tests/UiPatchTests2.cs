/*
 * Checks how a crafting-skill info entry fills its progress bindings and how the backpack window's
 * move buttons shift items between the bag, nearby containers, vehicles, followers and drones.
 * Each test builds a UI through TestUI, fills the player's bag and nearby carriers with the small
 * helpers below, then presses buttons by id or reads bindings and counts items per slot array.
 * Globals such as RebirthVariables, the persistent-player table and ConnectionManager flags are
 * written directly, so the order of steps inside a test matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiPatchTests2
{
	/// <summary>
	/// Writes the level into the player's progression before building the display data, because the
	/// returned data carries only the perk name, the quality flag and the thresholds, so the entry
	/// has to read the level from the player.
	/// </summary>
	static ProgressionClass.DisplayData Perk(EntityPlayerLocal _player, string _perk, int _level, bool _hasQuality, params int[] _qualityStarts)
	{
		_player.Progression.SetLevel(_perk, _level);
		return new ProgressionClass.DisplayData { Owner = new ProgressionClass { Name = _perk }, QualityStarts = _qualityStarts, HasQuality = _hasQuality };
	}

	[Fact]
	public void SkillCraftingInfoEntry_ShowsTheCategoryProgressTowardTheNextTier()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		System.Action restore = TestWorld.KeepProgressTables();
		// These per-unit variables and Lvl constants must be set before the first binding read;
		// the finally block restores only the progression tables.
		RebirthVariables.localVariables["$varZalroDexMinePercUnit"] = 0.3f;
		RebirthVariables.localVariables["$varZalroDexDeployableTurretsPercUnit"] = 2;
		RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 3;
		RebirthVariables.localVariables["$varZalroDexTechnogeekPercUnit"] = 2.5f;
		RebirthVariables.localConstants["$varZalroDexDeployableTurretsLvl"] = 2;
		RebirthVariables.localConstants["$varZalroDexTechnogeekLvl"] = 2;
		try
		{
			// Mining's levels 10 to 30 take progress 0.1 to 0.3: 0.3 is all the way.
			var entry = new XUiC_SkillCraftingInfoEntry { xui = xui, data = Perk(player, "ZalroDexMiningTools", 10, true, 10, 20, 30) };
			Assert.Equal("[8fbd84]100[-]%", TestUI.Binding(entry, "nextpoints"));
			Assert.Equal("True", TestUI.Binding(entry, "notcomplete"));
			player.Progression.SetLevel("ZalroDexMiningTools", 0);
			// At level 0, 0.15 is half of the 0.3 that levels up to 30 take.
			RebirthVariables.localVariables["$varZalroDexMinePercUnit"] = 0.15f;
			// The same entry is read again after the level and the variable change, so nextpoints
			// is worked out on each read rather than stored.
			Assert.Equal("[8fbd84]50[-]%", TestUI.Binding(entry, "nextpoints"));

			// Turret perk at level 20 with unit 2 and a Lvl constant of 2: the expected text
			// carries a CLASS prefix and reads 50%.
			entry.data = Perk(player, "craftingDeployableTurrets", 20, true, 10, 20, 30);
			Assert.Equal("[d1cd84]CLASS[-]: 50%", TestUI.Binding(entry, "nextpoints"));
			// The result is "" rather than the fallback "kept", so the binding is handled and
			// blanked when the perk has no quality; othertext below, by contrast, keeps the
			// fallback.
			entry.data = Perk(player, "craftingStrength", 10, false, 10, 20);
			Assert.Equal("", TestUI.Binding(entry, "nextpoints", "kept"));
			// No PercUnit variable is set for craftingFood, and the text is the plain level over
			// its single threshold: 3/5.
			entry.data = Perk(player, "craftingFood", 3, true, 5);
			Assert.Equal("3/5", TestUI.Binding(entry, "nextpoints"));

			// With no data, notcomplete reads "false" and nextpoints is blanked.
			entry.data = null;
			Assert.Equal("false", TestUI.Binding(entry, "notcomplete"));
			Assert.Equal("", TestUI.Binding(entry, "nextpoints", "kept"));
			Assert.Equal("kept", TestUI.Binding(entry, "othertext", "kept"));
		}
		finally
		{
			restore();
		}
	}

	static ItemStack Stack(string _item, int _count) => new ItemStack(new ItemValue(TestWorld.Item(_item).Id), _count);

	static int Count(ItemStack[] _slots, string _item) => ItemStack.CountIn(_slots, new ItemValue(TestWorld.Item(_item).Id));

	/// <summary>
	/// Marks the container as player storage, sizes it 2 by 1 and copies the stacks into its first
	/// slots; x alone sets each container's distance along the row at z 3.
	/// </summary>
	static T Container<T>(T _container, int _x, params ItemStack[] _items) where T : TileEntityLootContainer
	{
		_container.bPlayerStorage = true;
		_container.SetContainerSize(new Vector2i(2, 1));
		_items.CopyTo(_container.items, 0);
		return GameManager.Instance.World.Place(_container, new Vector3i(_x, 0, 3));
	}

	/// <summary>A jeep the player owns, at x along the axis.</summary>
	static EntityVehicleRebirth OwnJeep(EntityPlayer _player, float _x)
	{
		// A fresh identifier is tied to the player's entity id in the persistent-player table and
		// becomes the jeep's owner; entity id 300 stays clear of ids 301 to 304, which the tests
		// spawn.
		var me = new PlatformUserIdentifierAbs();
		GameManager.Instance.persistentPlayers.Players[me] = new PersistentPlayerData { UserIdentifier = me, EntityId = _player.entityId };
		var jeep = _player.world.Spawn<EntityVehicleRebirth>(300);
		jeep.owner = me;
		jeep.position = new Vector3(_x, 0, 0);
		return jeep;
	}

	static void Press(XUiController _window, string _button) => _window.GetChildById(_button).Pressed(0);

	[Fact]
	public void ContainerControls_QuickStackFillsTheNearbyContainersThatHoldTheItem()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		XUiController window = TestUI.Window(xui, "backpack");
		var me = new PlatformUserIdentifierAbs();
		GameManager.Instance.persistentPlayers.Players[me] = new PersistentPlayerData { UserIdentifier = me, EntityId = player.entityId };
		// Layout: mine is locked but owned by the player's identifier, shared is unlocked, locked
		// belongs to another identifier, and far sits at x 40; each holds a stack matching one of
		// the bag's items.
		var mine = Container(new TileEntitySecureLootContainer(null) { ownerID = me, isLocked = true }, 3, Stack("resourceWood", 1));
		var shared = Container(new TileEntityLootContainer(null), -4, Stack("resourceRockSmall", 1), Stack("resourceWood", 490));
		var locked = Container(new TileEntitySecureLootContainer(null) { ownerID = new PlatformUserIdentifierAbs(), isLocked = true }, 5, Stack("resourceNail", 1));
		var far = Container(new TileEntityLootContainer(null), 40, Stack("resourceIron", 1));
		player.bag.items[0] = Stack("resourceWood", 30);
		player.bag.items[1] = Stack("resourceRockSmall", 10);
		player.bag.items[2] = Stack("resourceNail", 7);
		player.bag.items[3] = Stack("resourceIron", 5);

		// The Mine button reaches only the owned container: 1 + 30 wood gives 31, and rock, nails
		// and iron stay in the bag because mine holds none of them.
		Press(window, "btnMoveQuickStackMine");
		Assert.Equal(31, Count(mine.items, "resourceWood"));
		Assert.Equal(new[] { 0, 10, 7, 5 }, new[] { "resourceWood", "resourceRockSmall", "resourceNail", "resourceIron" }.Select(item => Count(player.bag.items, item)));

		// As a client, quick stack sends exactly one NetPackageQuickStack and still changes the
		// local containers, as the counts below show.
		ConnectionManager.Instance.isServer = false;
		player.bag.items[0] = Stack("resourceWood", 20);
		Press(window, "btnMoveQuickStack");
		Assert.IsType<NetPackageQuickStack>(Assert.Single(ConnectionManager.Instance.Sent).package);
		Assert.Equal(51, Count(mine.items, "resourceWood"));
		// Rock goes to shared, 1 + 10 = 11. Shared's 490 wood is unchanged because all 20 new wood
		// went to mine: 31 + 20 = 51.
		Assert.Equal((11, 490), (Count(shared.items, "resourceRockSmall"), Count(shared.items, "resourceWood")));
		Assert.Equal(new[] { 0, 0, 7, 5 }, new[] { "resourceWood", "resourceRockSmall", "resourceNail", "resourceIron" }.Select(item => Count(player.bag.items, item)));
		// Nails and iron stay in the bag: the only containers holding them are locked to another
		// owner or sit at x 40.
		Assert.Equal((1, 1), (Count(locked.items, "resourceNail"), Count(far.items, "resourceIron")));
	}

	[Fact]
	public void ContainerControls_DumpTheBackpackIntoVehiclesFollowersAndDronesAndBack()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		XUiController window = TestUI.Window(xui, "backpack");
		World world = GameManager.Instance.World;
		EntityVehicleRebirth jeep = OwnJeep(player, 20);
		var stranger = world.Spawn<EntityVehicleRebirth>(301);
		stranger.owner = new PlatformUserIdentifierAbs();
		// follower and hidden are led by the player and the drone is listed in ownedEntities; each
		// gets a one-slot container, so one stack fills it.
		var follower = world.Spawn<EntityNPCRebirth>(302);
		var hidden = world.Spawn<EntityNPCRebirth>(303);
		hidden.Buffs.SetCustomVar("$FR_NPC_Hidden", 1);
		var drone = world.Spawn<EntityDrone>(304);
		foreach (EntityAlive carrier in new EntityAlive[] { follower, hidden, drone })
		{
			carrier.lootContainer = new TileEntityLootContainer(null);
			carrier.lootContainer.SetContainerSize(new Vector2i(1, 1));
		}
		follower.LeaderUtils.Owner = hidden.LeaderUtils.Owner = player;
		player.ownedEntities.Add(new OwnedEntityData { entityId = drone.entityId });
		ConnectionManager.Instance.IsSinglePlayer = true;

		player.bag.items[0] = Stack("resourceWood", 30);
		player.bag.items[1] = Stack("resourceRockSmall", 10);
		player.bag.items[2] = Stack("resourceNail", 7);
		// Wood lands with the follower and rock with the drone; the nails stay in the bag, and the
		// NPC flagged by $FR_NPC_Hidden stays empty.
		Press(window, "btnMoveFollowerDown");
		Assert.Equal((30, 10), (Count(follower.lootContainer.items, "resourceWood"), Count(drone.lootContainer.items, "resourceRockSmall")));
		Assert.Equal(7, Count(player.bag.items, "resourceNail"));
		Assert.True(hidden.lootContainer.IsEmpty());
		Press(window, "btnMoveFollowerUp");
		Assert.Equal((30, 10), (Count(player.bag.items, "resourceWood"), Count(player.bag.items, "resourceRockSmall")));
		Assert.True(follower.lootContainer.IsEmpty() && drone.lootContainer.IsEmpty());

		ConnectionManager.Instance.IsSinglePlayer = false;
		// Everything goes to the owned jeep at x 20, and the stranger's jeep stays empty.
		Press(window, "btnMoveVehicleDown");
		Assert.Equal(new[] { 30, 10, 7 }, new[] { "resourceWood", "resourceRockSmall", "resourceNail" }.Select(item => Count(jeep.bag.items, item)));
		Assert.True(Array.TrueForAll(player.bag.items, stack => stack.IsEmpty()));
		Assert.True(Array.TrueForAll(stranger.bag.items, stack => stack.IsEmpty()));
		// Single also shows that the single-player follower moves above sent no package.
		Assert.IsType<NetPackageVehicleUpdateBag>(Assert.Single(ConnectionManager.Instance.Sent).package);
		Press(window, "btnMoveVehicleUp");
		Assert.Equal(new[] { 30, 10, 7 }, new[] { "resourceWood", "resourceRockSmall", "resourceNail" }.Select(item => Count(player.bag.items, item)));
		Assert.True(Array.TrueForAll(jeep.bag.items, stack => stack.IsEmpty()));
	}

	[Fact]
	public void BackpackWindow_ShowsRowsCoinsAndMoveButtonsAndMovesItemsToTheOpenPack()
	{
		RebirthVariables.customQualityOfLife = "all";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		var window = (XUiC_BackpackWindow)TestUI.Window(xui, "backpack");
		World world = GameManager.Instance.World;
		// With capacity 2.7 set, the rows attribute reads 12, and the 250 coins show as the
		// currency text.
		player.Buffs.SetCustomVar("$BackpackCapacityIncrease", 2.7f);
		player.bag.items[0] = Stack("casinoCoin", 250);
		var mule = new ProgressionValue("perkPackMule", 3);
		player.Progression.ProgressionValues["perkPackMule"] = mule;
		EntityVehicleRebirth jeep = OwnJeep(player, 40);
		var npc = world.Spawn<EntityNPCRebirth>(302);
		npc.LeaderUtils.Owner = player;
		npc.lootContainer = new TileEntityLootContainer(null) { EntityId = npc.entityId };
		// Shown keeps an id only when its view is visible, so Buttons lists the visible move
		// buttons in a fixed order.
		string Shown(string _id) => window.GetChildById(_id).ViewComponent.IsVisible ? _id : "";
		string[] Buttons() => new[] { "btnMoveAll", "btnMoveQuickStack", "btnMoveVehicleDown", "btnMoveFollowerDown" }.Select(Shown).Where(id => id != "").ToArray();

		window.RefreshBindings();
		Assert.Equal(("12", "250"), (window.GetChildById("inventory").ViewComponent.Attributes["rows"], TestUI.Text(window, "currency")));
		Assert.Equal(new[] { "btnMoveQuickStack", "btnMoveFollowerDown" }, Buttons());
		// Raising calculatedLevel from 3 to 5 reveals the vehicle button, so visibility follows
		// calculatedLevel and not the level passed to the constructor.
		mule.calculatedLevel = 5;
		window.RefreshBindings();
		Assert.Equal(new[] { "btnMoveQuickStack", "btnMoveVehicleDown", "btnMoveFollowerDown" }, Buttons());
		// Visibility is fixed at RefreshBindings: switching back to "all" before Buttons() still
		// leaves only quick stack shown.
		RebirthVariables.customQualityOfLife = "quickstackonly";
		window.RefreshBindings();
		RebirthVariables.customQualityOfLife = "all";
		Assert.Equal(new[] { "btnMoveQuickStack" }, Buttons());

		// With no open container, vehicle or assembled item there is no destination.
		Assert.False(window.TryGetMoveDestinationInventory(out IInventory destination));
		xui.lootContainer = npc.lootContainer;
		window.RefreshBindings();
		// An open follower container leaves only Move All visible and becomes the destination
		// itself.
		Assert.Equal(new[] { "btnMoveAll" }, Buttons());
		Assert.True(window.TryGetMoveDestinationInventory(out destination));
		Assert.Same(npc.lootContainer, destination);
		// A container with lootListName ZalroDexLootGatherer hides every button but still serves
		// as the destination.
		xui.lootContainer = new TileEntityLootContainer(null) { lootListName = "ZalroDexLootGatherer" };
		window.RefreshBindings();
		Assert.Empty(Buttons());
		Assert.True(window.TryGetMoveDestinationInventory(out destination));
		Assert.Same(xui.lootContainer, destination);
		xui.lootContainer = null;
		xui.vehicle = jeep;
		// hasStorage is set after the vehicle is attached; the lookup reads it when called.
		jeep.vehicle.hasStorage = true;
		Assert.True(window.TryGetMoveDestinationInventory(out destination));
		Assert.Same(jeep.bag, destination);
		// An item in AssembleItem blocks any destination, even with the jeep attached, and sets
		// out to null.
		xui.AssembleItem.CurrentItem = Stack("gunPistol", 1);
		Assert.False(window.TryGetMoveDestinationInventory(out destination));
		Assert.Null(destination);
		// An unknown binding name leaves the passed-in value untouched.
		Assert.Equal("kept", TestUI.Binding(window, "notABinding", "kept"));
	}
}
