/*
 * Tests the NPC action, despawn and repair dialogs against an EntityNPCRebirth that NpcWorld sets
 * up. NpcWorld starts a fresh TestWorld, clears RebirthManager and links player 7 and NPC 42 in
 * every way the actions look them up: the $Leader cvar, the LeaderUtils owner, the companions
 * list, a hire record, the dialog respondent and the player's CurrentNPC cvar. An optional
 * spawnBlock becomes the SpawnBlock property of the NPC's entity class.
 */
using static TestDialog;
using UnityEngine;
using Xunit;

/// <summary>Dialogs with the mod's NPC (EntityNPCRebirth): orders, pickup, despawn and repairs.</summary>
public class DialogNpcTests
{
	internal static (EntityPlayerLocal player, EntityNPCRebirth npc) NpcWorld(string spawnBlock = null)
	{
		RebirthManager.Cleanup();
		World world = TestWorld.Start();
		var ec = new EntityClass { entityClassName = "npcDialogNurse" };
		if (spawnBlock != null)
		{
			ec.Properties.Values["SpawnBlock"] = spawnBlock;
		}
		EntityClass.list.Add(9301, ec);
		var player = new EntityPlayerLocal { entityId = 7, position = new Vector3(20.7f, 61.2f, -3.4f), rotation = new Vector3(0f, 90f, 0f) };
		var npc = new EntityNPCRebirth { entityId = 42, entityClass = 9301, position = new Vector3(10f, 60f, -5f), emodel = new EModelBase() };
		npc.gameObject = new GameObject("npc");
		world.SpawnEntityInWorld(player);
		world.SpawnEntityInWorld(npc);
		npc.Buffs.SetCustomVar("$Leader", player.entityId);
		npc.LeaderUtils.Owner = player;
		player.Companions.Add(npc);
		RebirthManager.AddHire(7, 42, "Nurse", "npcDialogNurse", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		LocalPlayerUI.GetUIForPlayer(player).xui.Dialog.Respondent = npc;
		player.Buffs.SetCustomVar("CurrentNPC", npc.entityId);
		return (player, npc);
	}

	[Fact]
	public void StayFollowGuard_OnTheServer()
	{
		var (player, npc) = NpcWorld();
		RebirthManager.hireInfo hire = RebirthManager.playerHires[0];
		npc.motion = new Vector3(1f, 0f, 0f);
		// Stay fixes the guard post at the NPC's own place and zeroes its motion. It sets
		// CurrentOrder 2 while the hire record takes order 1 and that spawn position, and it
		// removes the NPC from the companions.
		Perform(new DialogActionNPCActionRebirth(), "Stay", "", player);
		Assert.Equal(npc.position, npc.guardPosition);
		Assert.True(npc.bWillRespawn);
		Assert.Equal(Vector3.zero, npc.motion);
		Assert.Equal(2f, npc.Buffs.GetCustomVar("CurrentOrder"));
		Assert.Equal((1, npc.position), (hire.order, hire.spawnPosition));
		Assert.Empty(player.Companions.MemberList);
		Assert.True(npc.Buffs.HasBuff("buffNPCModFullControlMode"));

		// With varNPCModMode 1, follow clears the post and sets CurrentOrder 1 and hire order 0.
		// It drops both the pause-attack and full control buffs and puts the NPC back among the
		// companions.
		player.Buffs.SetCustomVar("varNPCModMode", 1f);
		npc.Buffs.AddBuff("ZalroDexBuffPauseAttack");
		Perform(new DialogActionNPCActionRebirth(), "follow", "", player);
		Assert.Equal(Vector3.zero, npc.guardPosition);
		Assert.Equal(1f, npc.Buffs.GetCustomVar("CurrentOrder"));
		Assert.False(npc.Buffs.HasBuff("ZalroDexBuffPauseAttack"));
		Assert.False(npc.Buffs.HasBuff("buffNPCModFullControlMode"));
		Assert.Equal(0, hire.order);
		Assert.Equal(new[] { (EntityAlive)npc }, player.Companions.MemberList);

		// Guard posts the NPC at the centre of the player's cell: (20.7, 61.2, -3.4) floors to
		// (20, 61, -4), and x and z gain 0.5, giving (20.5, 61, -3.5); it looks one unit along x
		// from the player.
		Perform(new DialogActionNPCActionRebirth(), "guard", "", player);
		Assert.Equal(new Vector3(20.5f, 61f, -3.5f), npc.guardPosition);
		Assert.Equal(player.position + new Vector3(1f, 0f, 0f), npc.guardLookPosition);
		Assert.Equal(2, hire.order);
		Assert.Empty(player.Companions.MemberList);
	}

	[Fact]
	public void StayAndGuard_FromAClient_TheServerSetsThePost()
	{
		var (player, npc) = NpcWorld();
		// As a client the post is still set locally, and each of the two orders also sends a
		// SetGuardPosition package to the server.
		ConnectionManager.Instance.isServer = false;
		Perform(new DialogActionNPCActionRebirth(), "stay", "", player);
		Assert.Equal(npc.position, npc.guardPosition);
		Assert.True(npc.bWillRespawn);
		Perform(new DialogActionNPCActionRebirth(), "guard", "", player);
		Assert.Equal(new Vector3(20.5f, 61f, -3.5f), npc.guardPosition);
		Assert.Equal(2, ConnectionManager.Instance.Sent.FindAll(s => s.package is NetPackageSetGuardPositionRebirth && s.toServer).Count);
		ConnectionManager.Instance.isServer = true;
	}

	[Fact]
	public void Pickup_GivesTheNpcAsItsItem()
	{
		var (player, npc) = NpcWorld("Nurse");
		// The item's name carries the SpawnBlock value Nurse; pickup gives one of it tagged with
		// the NPC's name and removes the NPC, its hire record and its companion entry.
		int cube = TestWorld.Item("ZalroDexSpawnCubeNurse_PickedUp").Id;
		npc.SetEntityName("Nurse Alice");
		Perform(new DialogActionNPCActionRebirth(), "pickup", "", player);
		ItemStack picked = player.inventory.items[0];
		Assert.Equal((cube, 1), (picked.itemValue.type, picked.count));
		Assert.Equal(npc.EntityName, picked.itemValue.GetMetadata("NPCName"));
		Assert.Null(GameManager.Instance.World.GetEntity(42));
		Assert.Empty(RebirthManager.playerHires);
		Assert.Empty(player.Companions.MemberList);

		// An NPC whose class names no spawn block stays.
		var (player2, npc2) = NpcWorld();
		Perform(new DialogActionNPCActionRebirth(), "pickup", "", player2);
		Assert.Same(npc2, GameManager.Instance.World.GetEntity(42));
		Assert.Single(RebirthManager.playerHires);
	}

	[Fact]
	public void DespawnAction_RemovesTheCurrentNpc()
	{
		var (player, npc) = NpcWorld();
		var other = new EntityAliveV2 { entityId = 43 };
		// A CurrentNPC naming an EntityAliveV2, or no CurrentNPC at all, despawns nothing.
		GameManager.Instance.World.SpawnEntityInWorld(other);
		player.Buffs.SetCustomVar("CurrentNPC", 43f);
		Perform(new DialogActionDespawnEntityRebirth(), "", "", player);
		Assert.Same(other, GameManager.Instance.World.GetEntity(43));
		player.Buffs.CVars.Remove("CurrentNPC");
		Perform(new DialogActionDespawnEntityRebirth(), "", "", player);
		Assert.Same(npc, GameManager.Instance.World.GetEntity(42));

		// Despawning NPC 42 removes it and clears its respawn flag.
		npc.bWillRespawn = true;
		player.Buffs.SetCustomVar("CurrentNPC", 42f);
		Perform(new DialogActionDespawnEntityRebirth(), "", "", player);
		Assert.Null(GameManager.Instance.World.GetEntity(42));
		Assert.False(npc.bWillRespawn);
	}

	[Fact]
	public void RepairRequirements_HelpBuffAndReport()
	{
		var (player, npc) = NpcWorld();
		// Repair is allowed until the asking player carries ZalroDexHelpRepairBuff; while an owner
		// exists, only the owner may ask.
		Assert.True(Check(new DialogRequirementCanRepairRebirth(), "", "", player, npc));
		npc.LeaderUtils.Owner.Buffs.AddBuff("ZalroDexHelpRepairBuff");
		Assert.False(Check(new DialogRequirementCanRepairRebirth(), "", "", player, npc));
		var stranger = new EntityPlayerLocal { entityId = 8 };
		Assert.False(Check(new DialogRequirementCanRepairRebirth(), "", "", stranger, npc));
		npc.LeaderUtils.Owner = null;
		Assert.True(Check(new DialogRequirementCanRepairRebirth(), "", "", stranger, npc));
		stranger.Buffs.AddBuff("ZalroDexHelpRepairBuff");
		Assert.False(Check(new DialogRequirementCanRepairRebirth(), "", "", stranger, npc));

		// A report of only whitespace does not count; item,count lines do.
		npc.strSerialize = " \n ";
		Assert.False(Check(new DialogRequirementHasRepairReportRebirth(), "", "", player, npc));
		npc.strSerialize = "resourceWood,12\nresourceClayLump,3";
		Assert.True(Check(new DialogRequirementHasRepairReportRebirth(), "", "", player, npc));
	}
}
