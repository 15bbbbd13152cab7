// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A block that keeps one entity of its SpawnClass (a trader) standing at it; it checks every 320 ticks.</summary>
public class BlockSpawnEntity : Block
{
	public string[] spawnClasses = new string[0];

	public override void Init()
	{
		base.Init();
		if (Properties.Contains("SpawnClass"))
		{
			spawnClasses = Properties.GetString("SpawnClass").Split(',');
		}
	}

	/// <summary>Spawns the block's class when none stands near, then checks again 320 ticks later.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool UpdateTick(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, bool _bRandomTick, ulong _ticksIfLoaded, GameRandom _rnd)
	{
		int classId = EntityClass.FromString(spawnClasses[_blockValue.meta % spawnClasses.Length]);
		World world = GameManager.Instance.World;
		if (!world.GetEntitiesInBounds(null, new UnityEngine.Bounds(_blockPos.ToVector3(), UnityEngine.Vector3.one * 25f)).Exists(e => e.entityClass == classId))
		{
			world.SpawnEntityInWorld(EntityFactory.CreateEntity(classId, _blockPos.ToVector3()));
		}
		_world.GetWBT().AddScheduledBlockUpdate(0, _blockPos, blockID, 320UL);
		return false;
	}
}
