using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldPatchTests
{
	[Fact]
	public void ChallengeJournalEvent_RedeemsReadyAutoredeemChallengesOfSelf()
	{
		QuestEventManager.Current = new QuestEventManager();
		var player = new EntityPlayer();
		Challenges.Challenge Add(string tags, Challenges.Challenge.ChallengeStates state)
		{
			var challenge = new Challenges.Challenge { ChallengeClass = new Challenges.ChallengeClass { Tags = FastTags<TagGroup.Global>.Parse(tags) }, ChallengeState = state };
			player.challengeJournal.Challenges.Add(challenge);
			return challenge;
		}
		var auto = Add("basic,autoredeem", Challenges.Challenge.ChallengeStates.Completed);
		var manual = Add("basic", Challenges.Challenge.ChallengeStates.Completed);
		var notReady = Add("autoredeem", Challenges.Challenge.ChallengeStates.Active);

		new ChallengeJournal().FireEvent(MinEventTypes.onSelfBuffStart, new MinEventParams { Self = player });

		Assert.Equal(Challenges.Challenge.ChallengeStates.Redeemed, auto.ChallengeState);
		Assert.Equal(Challenges.Challenge.ChallengeStates.Completed, manual.ChallengeState);
		Assert.Equal(Challenges.Challenge.ChallengeStates.Active, notReady.ChallengeState);
		Assert.Equal(new[] { auto.ChallengeClass }, QuestEventManager.Current.CompletedChallenges);
	}

	[Fact]
	public void EntityFactoryTypeLookup_KnownNamesAndSlowLookup()
	{
		Assert.Equal(typeof(EntityZombie), EntityFactory.GetEntityType("EntityZombie"));
		Assert.Equal(typeof(EntityAnimalStag), EntityFactory.GetEntityType("EntityAnimalStag"));
		Assert.Equal(typeof(RebirthModApi), EntityFactory.GetEntityType("RebirthModApi"));
		Assert.Null(EntityFactory.GetEntityType("EntityNoSuchClass"));
		Assert.Contains("GetEntityType slow lookup for EntityNoSuchClass", Log.Lines);
	}

	[Fact]
	public void ChunkToProvide_FirstUnloadedOfClusterZero_ThenLastRequested()
	{
		var world = new World();
		var manager = new ChunkManager(world);
		long loaded = WorldChunkCache.MakeChunkKey(0, 0, 0);
		long otherCluster = WorldChunkCache.MakeChunkKey(1, 0, 1);
		long missing = WorldChunkCache.MakeChunkKey(2, 0, 0);
		world.ChunkCache.AddChunkSync(new Chunk { X = 0, Z = 0 });
		foreach (long key in new[] { loaded, otherCluster, missing })
		{
			manager.m_AllChunkPositions.Add(key);
		}
		Assert.Equal(missing, manager.GetNextChunkToProvide());

		world.ChunkCache.AddChunkSync(new Chunk { X = 2, Z = 0 });
		HashSetList<long> requested = world.ChunkCache.ChunkProvider.GetRequestedChunks();
		requested.Add(11L);
		requested.Add(12L);
		Assert.Equal(12L, manager.GetNextChunkToProvide());
		Assert.Equal(11L, manager.GetNextChunkToProvide());
		Assert.Equal(long.MaxValue, manager.GetNextChunkToProvide());

		world.ChunkCache = null;
		Assert.Equal(long.MaxValue, manager.GetNextChunkToProvide());
	}

	[Fact]
	public void FullMapUpdate_ColoursTopBlockPastDecorationAndWater()
	{
		var stone = Block.Register("testMapStone", new Block { MapColor = new Color(0.5f, 0.5f, 0.5f) });
		var grass = Block.Register("testMapGrass", new Block { MapColor = new Color(0f, 1f, 0f), IsTerrainDecoration = true });
		var chunk = new Chunk();
		chunk.SetBlockRaw(0, 8, 0, new BlockValue(stone.blockID));
		chunk.SetBlockRaw(1, 8, 0, new BlockValue(stone.blockID));
		chunk.SetBlockRaw(1, 9, 0, new BlockValue(grass.blockID));
		chunk.water[new Vector3i(2, 10, 0)] = new WaterValue(1);
		chunk.m_HeightMap[2] = 10;
		var done = new List<Chunk>();
		ModEvents.CalcChunkColorsDone.RegisterHandler(done.Add);

		chunk.updateFullMap();

		ModEvents.CalcChunkColorsDone.UnregisterHandler(done.Add);
		Assert.Equal(stone.MapColor.ToColor5(), chunk.mapColors[0]);
		Assert.Equal(stone.MapColor.ToColor5(), chunk.mapColors[1]);
		Assert.Equal(BlockLiquidv2.Color.ToColor5(), chunk.mapColors[2]);
		Assert.False(chunk.bMapDirty);
		Assert.Equal(new[] { chunk }, done);
	}

	static object Evaluate(string name, params string[] args)
	{
		var call = new NCalc.FunctionArgs { Parameters = System.Array.ConvertAll(args, a => new NCalc.Expression(a)) };
		XmlPatchConditionEvaluator.NCalcEvaluateFunction(name, call, true);
		return call.Result;
	}

	[Fact]
	public void XmlPatchConditions_EditingAndScenario()
	{
		string scenario = RebirthVariables.customScenario;
		try
		{
			GamePrefs.Values[EnumGamePrefs.GameMode] = GameModeEditWorld.TypeName;
			Assert.Equal(true, Evaluate("IsEditing"));
			Assert.Equal(false, Evaluate("isnotediting"));
			GamePrefs.Values[EnumGamePrefs.GameMode] = "GameModeSurvival";
			Assert.Equal(false, Evaluate("isediting"));

			RebirthVariables.customScenario = "purge";
			Assert.Equal(true, Evaluate("rebirth_scenario", "' purge '"));
			Assert.Equal(true, Evaluate("not_rebirth_scenario", "'Purge'"));
			Assert.Throws<System.ArgumentException>(() => Evaluate("rebirth_scenario", "'purge'", "'none'"));
			Assert.Throws<System.ArgumentException>(() => Evaluate("rebirth_scenario", "3"));
			Assert.Null(Evaluate("some_game_function", "1"));
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			GamePrefs.Values.Remove(EnumGamePrefs.GameMode);
		}
	}
}
