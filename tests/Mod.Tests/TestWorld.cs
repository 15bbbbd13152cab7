using System.Collections.Generic;
using UnityEngine;

/// <summary>A fresh host for one test: the game manager and its world, the network of one machine, the map's icons, no sound played yet.</summary>
public static class TestWorld
{
	public static World Start()
	{
		GameManager.Instance = new GameManager();
		ConnectionManager.Instance = new ConnectionManager();
		NavObjectManager.Instance = new NavObjectManager();
		BlockPlaceholderMap.Instance = new BlockPlaceholderMap();
		Audio.Manager.Played.Clear();
		return GameManager.Instance.World;
	}

	/// <summary>The registered block of that name, or a new one registered under it with the properties its Init reads.</summary>
	public static T Block<T>(string _name, params (string key, string value)[] _properties) where T : global::Block, new()
	{
		if (global::Block.GetBlockByName(_name) is T registered)
		{
			return registered;
		}
		var block = new T();
		foreach ((string key, string value) in _properties)
		{
			block.Properties.SetValue(key, value);
		}
		return global::Block.Register(_name, block);
	}

	public static T Spawn<T>(this World _world, int _entityId, Vector3 _position = default) where T : Entity, new()
	{
		var entity = new T { entityId = _entityId, position = _position };
		_world.SpawnEntityInWorld(entity);
		return entity;
	}

	/// <summary>Places a tile entity at a world position, in its chunk.</summary>
	public static T Place<T>(this World _world, T _te, Vector3i _pos) where T : TileEntity
	{
		_te.localChunkPos = World.toBlock(_pos);
		_world.GetChunkFromWorldPos(_pos).AddTileEntity(_te);
		return _te;
	}

	/// <summary>The registered item class of that name, or a new one registered under it.</summary>
	public static ItemClass Item(string _name)
	{
		return ItemClass.GetItemClass(_name) ?? ItemClass.Register(_name, new ItemClass());
	}

	/// <summary>Keeps the progress tables (RebirthVariables' local variables and constants) as they are; the returned action puts them back.</summary>
	public static System.Action KeepProgressTables()
	{
		var variables = new Dictionary<string, float>(RebirthVariables.localVariables);
		var constants = new Dictionary<string, float>(RebirthVariables.localConstants);
		return () =>
		{
			foreach (var (table, saved) in new[] { (RebirthVariables.localVariables, variables), (RebirthVariables.localConstants, constants) })
			{
				table.Clear();
				foreach (var pair in saved)
				{
					table[pair.Key] = pair.Value;
				}
			}
		};
	}

	/// <summary>Gives the entity its model: a scene object that holds it, as the host does on spawn.</summary>
	public static T WithModel<T>(this T _entity) where T : Entity
	{
		_entity.gameObject = new UnityEngine.GameObject(typeof(T).Name);
		_entity.gameObject.components.Add(_entity);
		return _entity;
	}
}
