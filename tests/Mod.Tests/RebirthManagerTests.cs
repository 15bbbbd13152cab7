/*
 * Tests for the static hire and prefab bookkeeping in RebirthManager. Each test calls Cleanup
 * before and after, because the hires, observers and prefab lists are static and shared between
 * tests. Adding the first hire is what makes HasInstance true.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RebirthManagerTests
{
	[Fact]
	public void Hires_PerPlayer_OrdersAndObservers()
	{
		RebirthManager.Cleanup();
		// A fresh GameManager is needed because the observer step below registers a chunk observer
		// through GameManager.Instance.
		GameManager.Instance = new GameManager();
		RebirthManager.AddHire(1, 100, "Bob", "npcBob", new Vector3(1, 2, 3), Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		// The same player and hire ID added twice still counts once, so only two hires remain.
		RebirthManager.AddHire(1, 100, "Bob", "npcBob", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		RebirthManager.AddHire(2, 200, "Ann", "npcAnn", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		Assert.True(RebirthManager.HasInstance);
		Assert.Equal(2, RebirthManager.playerHires.Count);
		Assert.True(RebirthManager.hasHire(1, 100));
		Assert.False(RebirthManager.hasHire(2, 100));

		// Positions go in as Vector3 strings and are parsed back; whole-number vectors compare
		// exactly. The order "stay" is stored as 1.
		RebirthManager.UpdateHireInfo(100, "order", "stay", new Vector3(5, 6, 7).ToString(), new Vector3(0, 90, 0).ToString());
		RebirthManager.UpdateHireInfo(100, "reSpawnPosition", "", new Vector3(8, 9, 10).ToString(), Vector3.zero.ToString());
		RebirthManager.UpdateHireInfo(200, "order", "guard", "", "", 1); // not player 1's hire: unchanged
		var bob = RebirthManager.playerHires.Find(h => h.hireID == 100);
		Assert.Equal(1, bob.order);
		Assert.Equal(new Vector3(5, 6, 7), bob.spawnPosition);
		Assert.Equal(new Vector3(8, 9, 10), bob.reSpawnPosition);
		Assert.Equal(0, RebirthManager.playerHires.Find(h => h.hireID == 200).order);
		// With no position strings, the order changes to 0 for "follow" and the stored spawn
		// position is kept.
		RebirthManager.UpdateHireInfo(100, "order", "follow");
		Assert.Equal(0, bob.order);
		Assert.Equal(new Vector3(5, 6, 7), bob.spawnPosition);

		var observer = GameManager.Instance.AddChunkObserver(bob.reSpawnPosition, false, 3, -1);
		RebirthManager.observers.Add(new RebirthManager.chunkObservers(100, observer));
		// Removing hire 100 also drops its observer from both lists, and an unknown ID such as 999
		// changes nothing.
		RebirthManager.RemoveHire(100, true);
		RebirthManager.RemoveHire(999, true);
		Assert.False(RebirthManager.hasHire(1, 100));
		Assert.Empty(RebirthManager.observers);
		Assert.Empty(GameManager.Instance.chunkObservers);

		RebirthManager.Cleanup();
		Assert.False(RebirthManager.HasInstance);
	}

	[Fact]
	public void PurgePrefabs_DiscoveredThenCleared_KillsRedeemedOnce()
	{
		RebirthManager.Cleanup();
		var players = new Dictionary<int, string> { { 7, "Alice" } };
		var house = new Vector3(10, 60, 10);
		var shop = new Vector3(50, 60, 10);
		RebirthManager.AddDiscoveredPrefab("house_01", house, new Vector3(20, 10, 20), 2, -1, players, "pine_forest");
		// A second add with the same name and position keeps the single entry.
		RebirthManager.AddDiscoveredPrefab("house_01", house, new Vector3(20, 10, 20), 2, -1, players, "pine_forest");
		Assert.Single(RebirthManager.DiscoveredPrefabs);
		Assert.True(RebirthManager.IsPrefabDiscovered("house_01", house));
		Assert.False(RebirthManager.IsPrefabDiscovered("house_01", shop));
		// The -1 kill count given at discovery is returned until UpdateDiscoveredPrefab replaces
		// it.
		Assert.Equal(-1, RebirthManager.GetTotalPurgeKills("house_01", house));
		RebirthManager.UpdateDiscoveredPrefab("house_01", house, 0);
		Assert.Equal(0, RebirthManager.GetTotalPurgeKills("house_01", house));

		// Clearing house_01 removes its discovered entry, which leaves that list empty.
		RebirthManager.AddPrefab("house_01", house, new Vector3(20, 10, 20), 2, 12, players, "pine_forest");
		RebirthManager.AddPrefab("shop_02", shop, new Vector3(10, 10, 10), 1, 5, players, "desert");
		Assert.True(RebirthManager.IsPrefabCleared("house_01", house));
		Assert.Empty(RebirthManager.DiscoveredPrefabs);
		Assert.Equal(1, RebirthManager.GetTotalClearedPrefabCount("pine_forest"));
		Assert.Equal(0, RebirthManager.GetTotalClearedPrefabCount("snow"));

		// 17 is 12 kills from house_01 plus 5 from shop_02, both credited to player 7.
		Assert.Equal(17, RebirthManager.GetTotalKills(7));
		Assert.Equal(0, RebirthManager.GetTotalKills(8));
		// Redeeming returns the 17 unredeemed kills once, and a second call finds none left.
		Assert.Equal(17, RebirthManager.AutoRedeemKills(7));
		Assert.Equal(0, RebirthManager.AutoRedeemKills(7));
		RebirthManager.Cleanup();
	}
}
