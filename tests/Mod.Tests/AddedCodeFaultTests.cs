/*
 * Drives whole jobs through the host's own entry points and checks only the end state: a hire
 * killed by a zombie's hit, a dialog pickup of an NPC, a crop package sent to a placed crop, and
 * the main menu background opening. Each test builds its world or UI through the shared helpers of
 * the other test classes, so hires, GameManager.Instance and the world carry over between steps of
 * one test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Jobs the added code, the stand-in or the shipped files got wrong, run from the start as the host runs them.</summary>
public class AddedCodeFaultTests
{
	[Fact]
	public void Hire_KilledThroughTheHostsHit_ComesBackAtItsRespawnPoint()
	{
		World world = EntityTests.NpcWorld();
		var npc = EntityTests.Npc(world, 140, "npc,survivor");
		EntityTests.Hire(world, npc);
		// Hire 140 gets a respawn point of (50, 61, 50), stored as vector strings; a hit of 500
		// from zombie 141 should then move it there at health 100 instead of leaving it dead.
		RebirthManager.UpdateHireInfo(140, "reSpawnPosition", "", new Vector3(50f, 61f, 50f).ToString(), Vector3.zero.ToString());
		world.Spawn<EntityZombie>(141);
		npc.DamageEntity(new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 141), 500, false, 1f);
		Assert.False(npc.IsDead());
		// The move back runs in a queued coroutine, so position and health are only checked after
		// the queue is run.
		GameManager.Instance.RunCoroutines();
		Assert.Equal(new Vector3(50f, 61f, 50f), npc.position);
		Assert.Equal(100, npc.Health);
	}

	[Fact]
	public void Pickup_OfAnNpcWhoseSpawnBlockNamesNoItem_KeepsTheNpc()
	{
		var (player, npc) = DialogNpcTests.NpcWorld("UndeclaredTestNurse");
		TestDialog.Perform(new DialogActionNPCActionRebirth(), "pickup", "", player);
		Assert.Same(npc, GameManager.Instance.World.GetEntity(npc.entityId));
		Assert.Single(RebirthManager.playerHires);
		// No non-empty stack in the inventory shows that no item was handed over for the NPC.
		Assert.Empty(player.inventory.items.Where(s => s != null && !s.IsEmpty()));
	}

	[Fact]
	public void PlacedCrop_HoldsItsTileEntity_WhichTakesTheCropPackage()
	{
		World world = TestWorld.Start();
		var crop = TestWorld.Block<BlockPlantGrowingRebirth>("plantedTestCropPlaced");
		var pos = new Vector3i(17, 4, 2);
		world.SetBlockRPC(pos, new BlockValue(crop.blockID));
		ConnectionManager.Instance.SendPackage(new NetPackageUpdatePlantedCropRebirth().Setup(0, pos, crop.blockID, 500UL));
		Assert.Equal(500UL, Assert.IsType<TileEntityPlantGrowingRebirth>(world.GetTileEntity(pos)).AccumulatedTicks);
		world.SetBlockRPC(pos, BlockValue.Air);
		Assert.Null(world.GetTileEntity(pos));
	}

	[Fact]
	public void MainMenuBackground_ShowsAPictureTheModShips()
	{
		// The pictures not shown yet are kept across menus; this test puts back the one it draws.
		var left = (List<int>)typeof(XUiC_MainMenuBackgroundRebirth).GetField("backgroundLeft", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		var before = new List<int>(left);
		XUi xui = TestUI.Load(out _);
		var background = (XUiV_Texture)TestUI.Window(xui, "menuBackground").GetChildById("menuBG").ViewComponent;
		xui.playerUI.windowManager.Open("menuBackground", true);
		// Puts the saved pictures back at once, so the next menu opened in any test draws from the
		// same list.
		left.Clear();
		left.AddRange(before);
		string shipped = Path.Combine(AppContext.BaseDirectory, "Mods", "zzz_REBIRTH__Utils", "Resources", "Backgrounds", "Menu01.jpg");
		// The texture must hold the exact bytes of Menu01.jpg as copied into the test output
		// folder.
		Assert.Equal(File.ReadAllBytes(shipped), background.Texture.encodedImage);
	}
}
