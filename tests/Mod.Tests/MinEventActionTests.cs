using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class MinEventActionTests
{
	/// <summary>Hands the action its XML attributes (name, value, ...) as the host does when it loads buffs.xml, then fires it.</summary>
	static void Fire(MinEventActionBase action, MinEventParams _params, params string[] attributes)
	{
		for (int i = 0; i < attributes.Length; i += 2)
		{
			Assert.True(action.ParseXmlAttribute(new XAttribute(attributes[i], attributes[i + 1])));
		}
		Assert.False(action.ParseXmlAttribute(new XAttribute("unknownAttribute", "1")));
		if (action.CanExecute(MinEventTypes.onSelfBuffStart, _params))
		{
			action.Execute(_params);
		}
	}

	static MinEventParams On(EntityAlive self) => new MinEventParams { Self = self, Position = self.position };

	static T Spawn<T>(World world, int id, Vector3 position) where T : EntityAlive, new()
	{
		var entity = new T { entityId = id, position = position };
		world.SpawnEntityInWorld(entity);
		return entity;
	}

	[Fact]
	public void ClearMap_WipesThePlayersExploredMap()
	{
		var player = new EntityPlayerLocal { entityId = 7, ChunkObserver = new ChunkManager.ChunkObserver() };
		MapChunkDatabase map = player.ChunkObserver.mapDatabase;
		map.catalog[1L] = 0;
		map.database.Add(new ushort[4]);
		map.dirty.Add(1L);
		Fire(new MinEventActionClearMapRebirth(), On(player), "target", "self");
		Assert.Empty(map.catalog);
		Assert.Empty(map.database);
		Assert.Empty(map.dirty);

		// A target that is no player has no map: nothing happens.
		Fire(new MinEventActionClearMapRebirth(), On(new EntityZombie { entityId = 8 }), "target", "self");
	}

	[Fact]
	public void DismemberWindow_OpensAWindowExceptOnADedicatedServer()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		GUIWindowManager windows = LocalPlayerUI.GetUIForPlayer(player).windowManager;
		Fire(new MinEventActionDismemberWindow(), On(player), "target", "self", "action", "open");
		Assert.Equal(new[] { "" }, windows.OpenWindows);

		GameManager.IsDedicatedServer = true;
		try
		{
			Fire(new MinEventActionDismemberWindow(), On(player), "target", "self");
		}
		finally
		{
			GameManager.IsDedicatedServer = false;
		}
		Assert.Single(windows.OpenWindows);
	}

	[Fact]
	public void ChangeSize_ScalesEachTargetFromItsClassSize()
	{
		EntityClass.list.Add(501, new EntityClass { entityClassName = "zombieBig", SizeScale = 1.2f });
		EntityClass.list.Add(502, new EntityClass { entityClassName = "zombieSmall", SizeScale = 1f });
		var world = new World();
		var big = Spawn<EntityZombie>(world, 1, new Vector3(0f, 0f, 0f));
		var small = Spawn<EntityZombie>(world, 2, new Vector3(3f, 0f, 0f));
		var far = Spawn<EntityZombie>(world, 3, new Vector3(30f, 0f, 0f));
		big.entityClass = 501;
		small.entityClass = 502;
		far.entityClass = 502;

		var action = new MinEventActionChangeSizeRebirth();
		Fire(action, On(big), "target", "selfAOE", "range", "5", "value", "1.5");
		Fire(action, On(big));
		Assert.Equal(1.8f, big.scale, 4);
		Assert.Equal(1.5f, small.scale, 4);
		Assert.Equal(1f, far.scale);
	}

	[Fact]
	public void IncreasePerk_RaisesOneLevelUpToTheMaximum()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		var perk = new ProgressionValue("perkMiner", 1) { ProgressionClass = new ProgressionClass { Name = "perkMiner", MaxLevel = 2 } };
		player.Progression.ProgressionValues["perkMiner"] = perk;

		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkMiner");
		Assert.Equal(2, perk.Level);
		Assert.True(player.Progression.bProgressionStatsChanged);
		Assert.True(player.bPlayerStatsChanged);

		player.bPlayerStatsChanged = false;
		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkMiner");
		Assert.Equal(2, perk.Level);
		Assert.False(player.bPlayerStatsChanged);

		// An unknown perk is ignored.
		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkNone");
	}

	[Fact]
	public void GiveQuest_AddsTheQuestOnceWhileInProgress()
	{
		QuestClass.s_Quests["quest_Tier1Clear"] = new QuestClass { ID = "quest_Tier1Clear" };
		Localization.texts["questunavailable"] = "Quest unavailable";
		var player = new EntityPlayerLocal { entityId = 7 };

		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_Tier1Clear");
		Assert.Single(player.QuestJournal.quests);
		Assert.Equal(Quest.QuestState.InProgress, player.QuestJournal.quests[0].CurrentState);

		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "QUEST_TIER1CLEAR");
		Assert.Single(player.QuestJournal.quests);
		Assert.Equal("Quest unavailable", GameManager.TooltipsShown[GameManager.TooltipsShown.Count - 1].text);

		// Once done, it can be given again; an unknown quest gives nothing.
		player.QuestJournal.quests[0].CurrentState = Quest.QuestState.Completed;
		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_Tier1Clear");
		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_None");
		Assert.Equal(2, player.QuestJournal.quests.Count);
	}

	[Fact]
	public void ChangeWeather_ForcesOnlyTheSettingsGiven()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		try
		{
			Fire(new MinEventActionChangeWeatherRebirth(), On(player), "target", "self", "fogColor", "0.1,0.2,0.3", "rain", "0.5", "clouds", "2");
			Assert.Equal(0.2f, SkyManager.fogDebugColor.Value.g);
			Assert.Equal(0.5f, WeatherManager.forceRain);
			Assert.Equal(1f, WeatherManager.forceClouds);
			Assert.Equal(-1f, WeatherManager.forceWind);

			Fire(new MinEventActionChangeWeatherRebirth(), On(player), "target", "self", "fogColor", "clear", "windForce", "250");
			Assert.Equal(Color.grey, SkyManager.fogDebugColor.Value);
			Assert.Equal(200f, WeatherManager.forceWind);
			Assert.Equal(0.5f, WeatherManager.forceRain);
		}
		finally
		{
			SkyManager.fogDebugColor = null;
			WeatherManager.forceWind = WeatherManager.forceRain = WeatherManager.forceClouds = -1f;
		}
	}

	[Fact]
	public void ChangeModelLayer_TogglesThePlayerOrTheZombiesAround()
	{
		var world = new World();
		var player = Spawn<EntityPlayerLocal>(world, 7, new Vector3(100f, 50f, 100f));
		var near = Spawn<EntityZombieSDX>(world, 1, new Vector3(120f, 40f, 90f));
		var near2 = Spawn<EntityZombieSDX>(world, 2, new Vector3(140f, 70f, 100f));
		var far = Spawn<EntityZombieSDX>(world, 3, new Vector3(160f, 50f, 100f));
		var other = Spawn<EntityZombie>(world, 4, new Vector3(100f, 50f, 101f));

		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "player");
		Assert.Equal(2, player.modelLayer);
		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "player");
		Assert.Equal(24, player.modelLayer);

		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "zombies");
		Assert.Equal(new[] { 2, 2, 0, 0 }, new[] { near.modelLayer, near2.modelLayer, far.modelLayer, other.modelLayer });
		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "zombies");
		Assert.Equal(0, near.modelLayer);
		Assert.Equal(0f, player.Buffs.GetCustomVar("$SetModelLayerZombies"));
	}

	[Fact]
	public void LoseInventory_EmptiesBagAndToolbeltAndGivesTheClassWeapon()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		player.bag.AddItem(new ItemStack(new ItemValue(3), 4));
		player.inventory.AddItem(new ItemStack(new ItemValue(2), 1));
		player.inventory.AddItem(new ItemStack(new ItemValue(5), 2));
		player.Buffs.SetCustomVar("$ActiveClass_FR", RebirthVariables.localClasses["Butcher"]);

		Fire(new MinEventActionLoseInventoryRebirth(), On(player), "target", "self");
		Assert.All(player.bag.items, stack => Assert.Null(stack));
		Assert.All(player.inventory.items, stack => Assert.Null(stack));
		Assert.True(player.Buffs.HasBuff("ZalroDexGiveButcherWeapon"));
		Assert.Equal(new[] { "PermadeathRebirth" }, LocalPlayerUI.GetUIForPlayer(player).windowManager.OpenWindows);

		// Without a class there is no weapon, but the window still opens.
		var classless = new EntityPlayerLocal { entityId = 8 };
		Fire(new MinEventActionLoseInventoryRebirth(), On(classless), "target", "self");
		Assert.Empty(classless.Buffs.ActiveBuffs);
		Assert.Equal(new[] { "PermadeathRebirth" }, LocalPlayerUI.GetUIForPlayer(classless).windowManager.OpenWindows);
	}

	[Fact]
	public void GetServerVariables_ClientGetsTheServersDayLength()
	{
		TestWorld.Start();
		GamePrefs.Values[EnumGamePrefs.DayLightLength] = 14;
		int dayLength = RebirthVariables.DayLightLength;
		try
		{
			var player = new EntityPlayerLocal { entityId = 7 };
			Fire(new MinEventActionGetServerVariablesRebirth(), On(player), "target", "self");
			Assert.Empty(ConnectionManager.Instance.Sent);

			ConnectionManager.Instance.isServer = false;
			Fire(new MinEventActionGetServerVariablesRebirth(), On(player), "target", "self");
			Assert.Equal(new[] { true, false }, ConnectionManager.Instance.Sent.ConvertAll(sent => sent.toServer));
			Assert.Equal(14, RebirthVariables.DayLightLength);
		}
		finally
		{
			GamePrefs.Values.Remove(EnumGamePrefs.DayLightLength);
			RebirthVariables.DayLightLength = dayLength;
		}
	}
}
