// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Placeholder blocks and what each turns into when it is placed.</summary>
public class BlockPlaceholderMap
{
	public static BlockPlaceholderMap Instance;

	public readonly Dictionary<int, BlockValue> placeholders = new Dictionary<int, BlockValue>();

	public BlockValue Replace(BlockValue _blockValue, GameRandom _random, Chunk _chunk, int _x, int _y, int _z, FastTags<TagGroup.Global> _questTags, bool _useRandom, bool _allowEmpty)
	{
		return placeholders.TryGetValue(_blockValue.type, out BlockValue replacement) ? replacement : _blockValue;
	}

	public BlockValue Replace(BlockValue _blockValue, GameRandom _random, int _x, int _z, bool _allowEmpty = false)
	{
		return Replace(_blockValue, _random, null, _x, 0, _z, FastTags<TagGroup.Global>.none, false, _allowEmpty);
	}
}
