// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The world: its entities, blocks and tile entities in maps, and its clock.</summary>
public class World : WorldBase
{
	public GameManager gameManager;
	public ulong worldTime;
	public ChunkCluster ChunkCache = new ChunkCluster();
	public readonly DictionaryList<int, Entity> Entities = new DictionaryList<int, Entity>();
	public readonly DictionaryList<int, EntityPlayer> Players = new DictionaryList<int, EntityPlayer>();
	public readonly Dictionary<Vector3i, BlockValue> blocks = new Dictionary<Vector3i, BlockValue>();
	public readonly Dictionary<Vector3i, TileEntity> tileEntities = new Dictionary<Vector3i, TileEntity>();

	readonly GameRandom random = new GameRandom(1);

	public GameManager GetGameManager() => gameManager;

	public static Vector3i worldToBlockPos(Vector3 _worldPos) => new Vector3i(Mathf.FloorToInt(_worldPos.x), Mathf.FloorToInt(_worldPos.y), Mathf.FloorToInt(_worldPos.z));

	public GameRandom GetGameRandom() => random;

	public bool IsRemote() => false;

	public void SpawnEntityInWorld(Entity _entity)
	{
		_entity.world = this;
		Entities.Add(_entity.entityId, _entity);
		if (_entity is EntityPlayer player)
		{
			Players.Add(player.entityId, player);
		}
	}

	public Entity GetEntity(int _entityId) => Entities.dict.TryGetValue(_entityId, out Entity entity) ? entity : null;

	public EntityPlayerLocal GetPrimaryPlayer()
	{
		foreach (EntityPlayer player in Players.list)
		{
			if (player is EntityPlayerLocal local)
			{
				return local;
			}
		}
		return null;
	}

	public List<Entity> GetEntitiesInBounds(Type _class, Bounds _bb, List<Entity> _list)
	{
		foreach (Entity entity in Entities.list)
		{
			if (_class.IsInstanceOfType(entity) && _bb.Contains(entity.position))
			{
				_list.Add(entity);
			}
		}
		return _list;
	}

	public override BlockValue GetBlock(Vector3i _pos) => blocks.TryGetValue(_pos, out BlockValue value) ? value : BlockValue.Air;

	public BlockValue GetBlock(int _clrIdx, Vector3i _pos) => GetBlock(_pos);

	public override void SetBlockRPC(Vector3i _blockPos, BlockValue _blockValue)
	{
		if (_blockValue.isair)
		{
			blocks.Remove(_blockPos);
		}
		else
		{
			blocks[_blockPos] = _blockValue;
		}
	}

	public TileEntity GetTileEntity(int _clrIdx, Vector3i _pos) => GetTileEntity(_pos);

	public TileEntity GetTileEntity(Vector3i _pos) => tileEntities.TryGetValue(_pos, out TileEntity te) ? te : null;
}
