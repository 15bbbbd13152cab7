/*
 * Drives dialog actions through TestDialog.Perform with an ID, a value and the player, then reads
 * the quest journal, open windows, game event calls, waypoints and tooltips. Each test first puts
 * its own quest classes, managers and entities into the static registries.
 */
using static TestDialog;
using UnityEngine;
using Xunit;

public class DialogActionTests
{
	[Fact]
	public void GiveQuest_NotWhileTheSameIsInProgress()
	{
		QuestClass.s_Quests["quest_actA"] = new QuestClass { ID = "quest_actA" };
		QuestClass.s_Quests["quest_actB"] = new QuestClass { ID = "quest_actB" };
		GameManager.TooltipsShown.Clear();
		var player = new EntityPlayerLocal();
		// Both quests enter the journal in order, and a fresh quest starts InProgress.
		Perform(new DialogActionGiveQuestRebirth(), "quest_actA", "", player);
		Perform(new DialogActionGiveQuestRebirth(), "quest_actB", "", player);
		Assert.Equal(new[] { "quest_actA", "quest_actB" }, player.QuestJournal.quests.ConvertAll(q => q.ID));
		Assert.Equal(Quest.QuestState.InProgress, player.QuestJournal.quests[0].CurrentState);

		// The id match ignores case, so QUEST_ACTA counts as the quest already in progress; with
		// the undeclared quest, nothing is added and only one tooltip shows.
		Perform(new DialogActionGiveQuestRebirth(), "QUEST_ACTA", "", player);
		Perform(new DialogActionGiveQuestRebirth(), "quest_undeclared", "", player);
		Assert.Equal(2, player.QuestJournal.quests.Count);
		Assert.Single(GameManager.TooltipsShown);

		// A completed copy does not block a new one.
		player.QuestJournal.quests[1].CurrentState = Quest.QuestState.Completed;
		Perform(new DialogActionGiveQuestRebirth(), "quest_actB", "", player);
		Assert.Equal(3, player.QuestJournal.quests.Count);
	}

	[Fact]
	public void OpenDialog_QuestOfferOrWindow()
	{
		QuestClass.s_Quests["quest_offerA"] = new QuestClass { ID = "quest_offerA" };
		GameManager.TooltipsShown.Clear();
		var player = new EntityPlayerLocal();
		GUIWindowManager windows = LocalPlayerUI.GetUIForPlayer(player).windowManager;

		// An undeclared quest opens nothing and a declared one opens the quest offer; any other ID
		// opens the window of that name, which is left as the only open window.
		Perform(new DialogActionOpenDialogRebirth(), "quest_undeclared", "", player);
		Assert.Empty(windows.OpenWindows);
		Perform(new DialogActionOpenDialogRebirth(), "quest_offerA", "", player);
		Assert.True(windows.IsWindowOpen("OfferQuestRebirth"));
		Perform(new DialogActionOpenDialogRebirth(), "trader", "", player);
		Assert.Equal(new[] { "trader" }, windows.OpenWindows);

		// Once the player holds the quest, the offer stays closed and a tooltip is shown instead.
		player.QuestJournal.AddQuest(QuestClass.CreateQuest("quest_offerA"));
		Perform(new DialogActionOpenDialogRebirth(), "quest_offerA", "", player);
		Assert.False(windows.IsWindowOpen("OfferQuestRebirth"));
		Assert.Single(GameManager.TooltipsShown);
	}

	[Fact]
	public void CallGameEvent_OnThePlayer()
	{
		GameEventManager.Current = new GameEventManager();
		GameEventManager.Current.GameEventSequences.Add("action_spawn_bandits");
		var player = new EntityPlayerLocal();
		Perform(new DialogActionCallGameEventRebirth(), "action_spawn_bandits", "", player);
		Perform(new DialogActionCallGameEventRebirth(), "action_undeclared", "", player);
		// Only the declared sequence is handled, with the player as both requester and target.
		Assert.Equal(new[] { ("action_spawn_bandits", (EntityPlayer)player, (Entity)player) }, GameEventManager.Current.Handled);
	}

	[Fact]
	public void RemoveWaypoint_FirstNearOneNamedAfterTheNpc()
	{
		GameManager.Instance = new GameManager();
		NavObjectManager.Instance = new NavObjectManager();
		Localization.texts["npcNurseRebirth"] = "Nurse Alice";
		EntityClass.list.Add(9201, new EntityClass { entityClassName = "npcNurseRebirth" });
		var player = GameManager.Instance.World.Spawn<EntityPlayerLocal>(7);
		var npc = new EntityNPC { entityId = 42, entityClass = 9201, position = new Vector3(100.5f, 64f, -19.5f) };
		LocalPlayerUI ui = LocalPlayerUI.GetUIForPlayer(player);
		ui.xui.Dialog.Respondent = npc;
		var list = new XUiC_MapWaypointList { viewComponent = new XUiView { id = "waypointList" } };
		var map = new XUiV_Window { id = "mapTracking", Controller = new XUiController() };
		map.Controller.Children.Add(list);
		ui.xui.windows.Add(map);

		// The NPC stands at (100.5, 64, -19.5): far is about 9.5 away, other has another name,
		// near matches up to case and spaces, and second is the closest match but comes after near
		// in the list.
		Waypoint far = AddWaypoint(player, new Vector3i(110, 64, -20), "Nurse Alice");
		Waypoint other = AddWaypoint(player, new Vector3i(101, 64, -20), "Home");
		Waypoint near = AddWaypoint(player, new Vector3i(102, 63, -18), " nurse alice ");
		Waypoint second = AddWaypoint(player, new Vector3i(100, 64, -20), "Nurse Alice");

		// An empty value removes nothing.
		Perform(new DialogActionRemoveWaypointRebirth(), "", "", player);
		Assert.Equal(4, player.Waypoints.Collection.list.Count);

		// With self, near goes as the first close match in list order, along with its nav object,
		// and the map's waypoint list refreshes once.
		Perform(new DialogActionRemoveWaypointRebirth(), "", "self", player);
		Assert.Equal(new[] { far, other, second }, player.Waypoints.Collection.list);
		Assert.DoesNotContain(near.navObject, NavObjectManager.Instance.NavObjectList);
		Assert.Equal(3, NavObjectManager.Instance.NavObjectList.Count);
		Assert.Equal(1, list.Updates);
	}

	/// <summary>
	/// Adds the waypoint to both the player's collection and the nav object list, since removal is
	/// checked in each.
	/// </summary>
	static Waypoint AddWaypoint(EntityPlayerLocal player, Vector3i pos, string name)
	{
		var waypoint = new Waypoint { pos = pos, navObject = new NavObject() };
		waypoint.name.Text = name;
		player.Waypoints.Collection.Add(waypoint);
		NavObjectManager.Instance.NavObjectList.Add(waypoint.navObject);
		return waypoint;
	}
}
