/*
 * Checks dialog actions and requirements that reach a hired NPC through the player's CurrentNPC
 * cvar, which holds the NPC's entity id. HireWorld clears RebirthManager, installs a new
 * GameManager and spawns player 7 and NPC 42, so hire records and tooltips start empty in every
 * test. RebirthManager.AddHire then records which hires belong to player 7.
 */
using static TestDialog;
using UnityEngine;
using Xunit;

/// <summary>Dialogs with a hired NPC: its home, orders and cvars, found through the player's CurrentNPC.</summary>
public class DialogHireTests
{
	static (EntityPlayerLocal player, EntityAliveV2 npc) HireWorld()
	{
		RebirthManager.Cleanup();
		GameManager.Instance = new GameManager();
		GameManager.TooltipsShown.Clear();
		var player = GameManager.Instance.World.Spawn<EntityPlayerLocal>(7);
		var npc = new EntityAliveV2 { entityId = 42, entityName = "Nurse Alice", position = new Vector3(10f, 60f, -5f), rotation = new Vector3(0f, 90f, 0f) };
		GameManager.Instance.World.SpawnEntityInWorld(npc);
		player.Buffs.SetCustomVar("CurrentNPC", npc.entityId);
		return (player, npc);
	}

	[Fact]
	public void SetRespawnPoint_ThenHomeRequirements()
	{
		var (player, npc) = HireWorld();
		// Without a hire record for NPC 42, neither home requirement holds.
		Assert.False(Check(new DialogRequirementCanGoHomeRebirth(), "", "", player, npc));
		Assert.False(Check(new DialogRequirementNotHomeRebirth(), "", "", player, npc));
		// Adding hire records, one of them for another NPC, still leaves 42 unable to go home
		// until a respawn point is set.
		RebirthManager.AddHire(7, 41, "Bob", "npcBob", Vector3.zero, Vector3.zero, new Vector3(1f, 2f, 3f), Vector3.zero, 0, 0, 0, true);
		RebirthManager.AddHire(7, 42, "Nurse Alice", "npcNurse", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		Assert.False(Check(new DialogRequirementCanGoHomeRebirth(), "", "", player, npc));

		// SetRespawnPoint stores the NPC's current position and yaw in its hire record, marks it
		// to respawn and shows ttSetRespawnPoint followed by its name.
		Perform(new DialogActionSetRespawnPointRebirth(), "", "", player);
		Assert.True(npc.bWillRespawn);
		RebirthManager.hireInfo hire = RebirthManager.playerHires.Find(h => h.hireID == 42);
		Assert.Equal(npc.position, hire.reSpawnPosition);
		Assert.Equal(90f, hire.reSpawnRotation.y);
		Assert.Equal("ttSetRespawnPoint Nurse Alice", Assert.Single(GameManager.TooltipsShown).text);
		Assert.True(Check(new DialogRequirementCanGoHomeRebirth(), "", "", player, npc));
		Assert.False(Check(new DialogRequirementNotHomeRebirth(), "", "", player, npc));

		// Moving the NPC two units from its stored point makes it count as away from home.
		npc.position = new Vector3(12f, 60f, -5f);
		Assert.True(Check(new DialogRequirementNotHomeRebirth(), "", "", player, npc));
	}

	[Fact]
	public void NpcCommandFollow_SetsOrderAndModeBuffs()
	{
		var (player, npc) = HireWorld();
		npc.Buffs.AddBuff("buffNPCModStopAttacking");
		// stay leaves CurrentOrder unset.
		Perform(new DialogActionNPCCommand(), "stay", "", player);
		Assert.False(npc.Buffs.HasCustomVar("CurrentOrder"));

		// follow sets CurrentOrder 1, adds full control mode and drops the stop-attacking buff;
		// HasCurrentOrder takes a comma-separated list of orders.
		Perform(new DialogActionNPCCommand(), "follow", "", player);
		Assert.Equal(1f, npc.Buffs.GetCustomVar("CurrentOrder"));
		Assert.True(npc.Buffs.HasBuff("buffNPCModFullControlMode"));
		Assert.False(npc.Buffs.HasBuff("buffNPCModStopAttacking"));
		Assert.True(Check(new DialogRequirementHasCurrentOrder(), "", "1, 2", player, npc));
		Assert.False(Check(new DialogRequirementHasCurrentOrder(), "", "0", player, npc));

		// With the player's mode and stop-attacking cvars at 1, follow carries that choice over:
		// no full control mode, and stop attacking on.
		player.Buffs.SetCustomVar("varNPCModMode", 1f);
		player.Buffs.SetCustomVar("varNPCModStopAttacking", 1f);
		Perform(new DialogActionNPCCommand(), "follow", "", player);
		Assert.False(npc.Buffs.HasBuff("buffNPCModFullControlMode"));
		Assert.True(npc.Buffs.HasBuff("buffNPCModStopAttacking"));
	}

	[Fact]
	public void NpcSetCVar_OnTheCurrentNpcOnly()
	{
		var (player, npc) = HireWorld();
		Perform(new DialogActionNPCSetCVarRebirth(), "$npcStat", "2.5", player);
		Assert.Equal(2.5f, npc.Buffs.GetCustomVar("$npcStat"));
		// An empty value sets the cvar to 0.
		Perform(new DialogActionNPCSetCVarRebirth(), "$npcStat", "", player);
		Assert.Equal(0f, npc.Buffs.GetCustomVar("$npcStat"));

		// No NPC at the stored id, or none stored: nothing is set anywhere.
		player.Buffs.SetCustomVar("CurrentNPC", 99f);
		Perform(new DialogActionNPCSetCVarRebirth(), "$other", "1", player);
		player.Buffs.CVars.Remove("CurrentNPC");
		Perform(new DialogActionNPCSetCVarRebirth(), "$other", "1", player);
		Assert.False(npc.Buffs.HasCustomVar("$other"));
		Assert.False(player.Buffs.HasCustomVar("$other"));
	}

	[Fact]
	public void OpenInventory_ShowsTheNpcsLootContainer()
	{
		var (player, npc) = HireWorld();
		LocalPlayerUI ui = LocalPlayerUI.GetUIForPlayer(player);
		Log.Lines.Clear();
		Perform(new DialogActionExecuteCommandRebirth(), "OpenInventory", "", player);
		Assert.Single(Log.Lines);
		Assert.Empty(ui.windowManager.OpenWindows);

		// Without a loot container, OpenInventory only logs one line. Once one exists,
		// OpenInventory opens it as the traderNPC loot list in the looting window with the player
		// accessing it, while Dance does not.
		npc.lootContainer = new TileEntityLootContainer(null);
		Perform(new DialogActionExecuteCommandRebirth(), "Dance", "", player);
		Assert.Null(ui.xui.lootContainer);
		Perform(new DialogActionExecuteCommandRebirth(), "OpenInventory", "", player);
		Assert.Same(npc.lootContainer, ui.xui.lootContainer);
		Assert.Equal("traderNPC", npc.lootContainer.lootListName);
		Assert.True(npc.lootContainer.IsUserAccessing());
		Assert.True(ui.windowManager.IsWindowOpen("looting"));
	}
}
