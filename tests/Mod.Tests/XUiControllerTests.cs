using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class XUiControllerTests
{
	[Fact]
	public void Permadeath_ShowsATipBindsAndClosesOnClick()
	{
		Localization.texts["infoZalroDexPermadeath1"] = "Tip one";
		Localization.texts["infoZalroDexPermadeath2"] = "Tip two";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		var window = (XUiC_PermadeathRebirth)TestUI.Window(xui, "PermadeathRebirth");

		var seen = new HashSet<string>();
		TestUI.OwnRandom(() =>
		{
			for (int i = 0; i < 20; i++)
			{
				windows.Open("PermadeathRebirth", true);
				seen.Add(TestUI.Text(window, "descriptionText"));
				windows.Close("PermadeathRebirth");
			}
		});
		Assert.Equal(new HashSet<string> { "Tip one", "Tip two" }, seen);

		windows.Open("PermadeathRebirth", true);
		window.TipTitle = "You died";
		window.Update(0.1f);
		Assert.Equal("You died", TestUI.Text(window, "tipTitle"));
		Assert.Equal("", TestUI.Text(window, "tipText"));

		int closeEvents = 0;
		window.CloseEvent = new ToolTipEvent();
		window.CloseEvent.Event += () => closeEvents++;
		window.GetChildById("clickable").Pressed(0);
		Assert.False(windows.IsWindowOpen("PermadeathRebirth"));
		Assert.Equal(1, closeEvents);
		Assert.Null(window.CloseEvent);
	}

	[Fact]
	public void OfferQuestPopup_OffersTheNumberedQuest()
	{
		QuestClass.s_Quests["quest_ZalroDexEventNanos"] = new QuestClass { ID = "quest_ZalroDexEventNanos", Name = "Nanos", Offer = "Find the nanos" };
		QuestClass.s_Quests["quest_ZalroDexMissionChickenCoop"] = new QuestClass { ID = "quest_ZalroDexMissionChickenCoop", Name = "Coop", Offer = "Build a coop" };
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		var window = TestUI.Window(xui, "OfferQuestRebirth");
		windows.Add("dialog", new GUIWindow());

		// No NPC to talk to: the offer stays empty.
		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 1f);
		windows.Open("OfferQuestRebirth", true);
		Assert.Equal("", TestUI.Text(window, "questName"));
		windows.Close("OfferQuestRebirth");

		GameManager.Instance.World.SpawnEntityInWorld(new EntityNPC { entityId = 50 });
		player.Buffs.SetCustomVar("CurrentNPC", 50f);
		windows.Open("OfferQuestRebirth", true);
		windows.Open("dialog", false, false, false);
		Assert.Equal("Nanos", TestUI.Text(window, "questName"));
		Assert.Equal("Find the nanos", TestUI.Text(window, "questOffer"));
		Assert.Equal(0f, player.Buffs.GetCustomVar("$varZalroDexQuestNumber"));
		window.GetChildById("btnConfirm").Pressed(0);
		Assert.Equal("quest_ZalroDexEventNanos", Assert.Single(player.QuestJournal.quests).ID);
		Assert.False(windows.IsWindowOpen("OfferQuestRebirth"));
		Assert.False(windows.IsWindowOpen("dialog"));

		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 3f);
		windows.Open("OfferQuestRebirth", true);
		Assert.Equal("Build a coop", TestUI.Text(window, "questOffer"));
		window.GetChildById("btnCancel").Pressed(0);
		Assert.Single(player.QuestJournal.quests);
		Assert.False(window.GetChildById("Popup").ViewComponent.IsVisible);
		Assert.False(windows.IsWindowOpen("OfferQuestRebirth"));
	}

	[Fact]
	public void MainMenu_ShowsTheVersionAndOpensDiscord()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		var version = xui.playerUI.nguiWindowManager.GetWindow(EnumNGUIWindow.Version).GetComponent<UILabel>();
		Assert.Equal("[bf9ad9]REBIRTH[-] 2.1 / " + Constants.cVersionInformation.LongString, version.text);

		var menu = TestUI.Window(xui, "mainMenu");
		menu.GetChildById("btnRebirthDiscord").Pressed(0);
		Assert.Equal("https://community.example/discord", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
	}

	[Fact]
	public void VehicleHud_ShowsTheCruiseModeWhileDriving()
	{
		Localization.texts["ttCruiseNormal"] = "Cruise";
		Localization.texts["ttCruiseFast"] = "Cruise fast";
		EntityClass.list.Add(9301, new EntityClass { entityClassName = "vehicle4x4Truck" });
		EntityClass.list.Add(9302, new EntityClass { entityClassName = "vehicleBicycle" });
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		xui.playerUI.windowManager.Open("vehicleHUD", false);
		XUiController hud = TestUI.Window(xui, "vehicleHUD");
		var label = (XUiV_Label)hud.GetChildById("autoRun").ViewComponent;
		(string, string, Vector2i) Shown()
		{
			hud.Update(0.1f);
			return (label.Text, label.Attributes["color"], label.Position);
		}

		RebirthVariables.autoRun = 1f;
		Assert.Equal(("", "242, 236, 167, 128", new Vector2i(0, -10000)), Shown());
		player.AttachedToEntity = new EntityVehicle { entityClass = 9301 };
		Assert.Equal(("Cruise", "242, 236, 167, 128", new Vector2i(0, 50)), Shown());
		Settings.MinimapSettings.Enabled = true;
		RebirthVariables.autoRun = 2f;
		Assert.Equal(("Cruise fast", "86, 145, 78, 128", new Vector2i(0, 300)), Shown());
		player.AttachedToEntity = new EntityVehicle { entityClass = 9302 };
		Assert.Equal(new Vector2i(0, 250), Shown().Item3);
		RebirthVariables.autoRun = 0f;
		Settings.MinimapSettings.Enabled = false;
		Assert.Equal(("", "242, 236, 167, 128", new Vector2i(0, -10000)), Shown());
	}

	static void WriteBackgrounds(string _modsDir, string _prefix)
	{
		string dir = Path.Combine(_modsDir, "zzz_REBIRTH__Utils", "Resources", "Backgrounds");
		Directory.CreateDirectory(dir);
		for (int i = 0; i < 81; i++)
		{
			File.WriteAllText(Path.Combine(dir, "Menu" + i.ToString("00") + ".jpg"), _prefix + i);
		}
	}

	[Fact]
	public void MainMenuBackground_ShowsEachPictureOnceAndChangesEvery20Seconds()
	{
		string root = Path.Combine(Path.GetTempPath(), "MenuBackgrounds" + System.Guid.NewGuid().ToString("N"));
		(string userDir, string dataPath, float time) = (GameIO.UserGameDataDir, Application.dataPath, Time.time);
		GameIO.UserGameDataDir = Path.Combine(root, "User");
		Application.dataPath = Path.Combine(root, "Game", "Game_Data");
		WriteBackgrounds(Path.Combine(GameIO.UserGameDataDir, "Mods"), "user");
		XUi xui = TestUI.Load(out _);
		XUiController window = TestUI.Window(xui, "menuBackground");
		var background = (XUiV_Texture)window.GetChildById("menuBG").ViewComponent;
		string Shown() => System.Text.Encoding.UTF8.GetString(background.Texture.encodedImage);
		try
		{
			TestUI.OwnRandom(() =>
			{
				RebirthVariables.menuBackgroundCheck = Time.time;
				xui.playerUI.windowManager.Open("menuBackground", true);
				var shown = new List<string> { Shown() };
				window.Update(0.1f);
				Assert.Equal(shown[0], Shown());
				for (int i = 1; i < 81; i++)
				{
					Time.time += 21f;
					window.Update(0.1f);
					shown.Add(Shown());
				}
				Assert.Equal(81, shown.Distinct().Count());
				Assert.All(shown, s => Assert.StartsWith("user", s));

				WriteBackgrounds(Path.Combine(root, "Game", "Mods"), "install");
				Time.time += 21f;
				window.Update(0.1f);
				Assert.StartsWith("install", Shown());
			});
		}
		finally
		{
			(GameIO.UserGameDataDir, Application.dataPath, Time.time) = (userDir, dataPath, time);
			Directory.Delete(root, true);
		}
	}
}
