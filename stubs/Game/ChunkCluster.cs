// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cluster of chunks: the loaded chunks by key, the provider that loads requested ones, and the
/// models (block entities) of the blocks that have one, and the light values per block position.
/// </summary>
public class ChunkCluster
{
	public readonly Dictionary<Vector3i, BlockEntityData> blockEntities = new Dictionary<Vector3i, BlockEntityData>();
	public readonly Dictionary<long, Chunk> chunks = new Dictionary<long, Chunk>();
	public ChunkProvider ChunkProvider = new ChunkProvider();

	public readonly Dictionary<(Vector3i, Chunk.LIGHT_TYPE), byte> light = new Dictionary<(Vector3i, Chunk.LIGHT_TYPE), byte>();

	public BlockEntityData GetBlockEntity(Vector3i _blockPos) => blockEntities.TryGetValue(_blockPos, out BlockEntityData data) ? data : null;

	public byte GetLight(Vector3i _blockPos, Chunk.LIGHT_TYPE _type) => light.TryGetValue((_blockPos, _type), out byte value) ? value : (byte)0;

	public void SetLight(Vector3i _blockPos, Chunk.LIGHT_TYPE _type, byte _value) => light[(_blockPos, _type)] = _value;

	/// <summary>The cluster sits at the world's origin.</summary>
	public Vector3 ToWorldPosition(Vector3 _pos) => _pos;

	public void AddChunkSync(Chunk _chunk) => chunks[_chunk.Key] = _chunk;

	public bool ContainsChunkSync(long _key) => chunks.ContainsKey(_key);

	/// <summary>The loaded chunk that holds the block; null when it is not loaded.</summary>
	public Chunk GetChunkFromWorldPos(Vector3i _blockPos) => chunks.TryGetValue(WorldChunkCache.MakeChunkKey(_blockPos.x >> 4, _blockPos.z >> 4, 0), out Chunk chunk) ? chunk : null;
}

/// <summary>Loads or generates chunks; keeps the keys of the chunks asked for.</summary>
public class ChunkProvider
{
	readonly HashSetList<long> requestedChunks = new HashSetList<long>();

	public HashSetList<long> GetRequestedChunks() => requestedChunks;

	public BiomeProvider biomeProvider = new BiomeProvider();

	public BiomeProvider GetBiomeProvider() => biomeProvider;
}
