// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>A block class, as blocks.xml defines it. Block.list holds every registered block by id; id 0 is air.</summary>
public class Block
{
	public static Block[] list = { new Block { blockID = 0, blockName = "air" } };
	static readonly Dictionary<string, Block> nameToBlock = new Dictionary<string, Block> { ["air"] = list[0] };

	public int blockID;
	public string blockName;
	public string DescriptionKey = "";
	public int lightOpacity;
	public string[] FilterTags;
	public BlockShape shape = new BlockShape();
	public int MaxDamage;
	public DynamicProperties Properties = new DynamicProperties();
	public bool HasTileEntity;
	public MaterialBlock blockMaterial = new MaterialBlock();
	/// <summary>What the block drops, per event (harvest, destroy ...).</summary>
	public Dictionary<EnumDropEvent, List<SItemDropProb>> itemsToDrop = new Dictionary<EnumDropEvent, List<SItemDropProb>>();

	public struct SItemDropProb
	{
		public string name;
		public int minCount;
	}
	public bool IsTerrainDecoration;
	public UnityEngine.Color MapColor;
	/// <summary>What the block turns into when triggered or destroyed (air: nothing).</summary>
	public BlockValue DowngradeBlock;
	public sbyte Density;
	public FastTags<TagGroup.Global> Tags;
	/// <summary>Whether a player can pick the block up, and the item they get (or the block they take).</summary>
	public bool CanPickup;
	public string PickedUpItemValue;
	public string PickupTarget;
	public MultiBlockArray multiBlockPos = new MultiBlockArray();

	public virtual bool AllowBlockTriggers => false;

	public virtual void Init()
	{
	}

	public virtual void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
	}

	public virtual void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
	}

	public virtual bool UpdateTick(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, bool _bRandomTick, ulong _ticksIfLoaded, GameRandom _rnd)
	{
		return false;
	}

	/// <summary>Ticks between random updates of this block.</summary>
	public virtual ulong GetTickRate() => 10UL;

	/// <summary>Adds the damage to the block; at its MaxDamage the block is gone. Returns the damage it has.</summary>
	public virtual int OnBlockDamaged(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, int _damagePoints, int _entityIdThatDamaged, ItemActionAttack.AttackHitInfo _attackHitInfo, bool _bUseHarvestTool, bool _bBypassMaxDamage, int _recDepth = 0)
	{
		_blockValue.damage += _damagePoints;
		_world.SetBlockRPC(_clrIdx, _blockPos, _blockValue.damage >= MaxDamage ? BlockValue.Air : _blockValue);
		return _blockValue.damage;
	}

	/// <summary>Called when a trigger the block listens to fires (AllowBlockTriggers).</summary>
	public virtual void OnTriggered(EntityPlayer _player, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, List<BlockChangeInfo> _blockChanges, BlockTrigger _triggeredBy)
	{
	}

	public virtual bool IsWaterBlocked(IBlockAccess _world, Vector3i _blockPos, BlockValue _blockValue, BlockFaceFlag _sides) => false;

	public virtual DestroyedResult OnBlockDestroyedByExplosion(WorldBase _world, int _clrIdx, Vector3i _pos, BlockValue _blockValue, int _playerIdx)
	{
		return DestroyedResult.Downgrade;
	}

	public string GetBlockName() => blockName;

	/// <summary>Whether the block stands in the way of walking: any block but air and terrain decoration.</summary>
	public bool IsMovementBlocked(WorldBase _world, Vector3i _blockPos, BlockValue _blockValue, BlockFace _face) => !_blockValue.isair && !IsTerrainDecoration;

	/// <summary>The text shown when a player looks at the block; none by default.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual string GetActivationText(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
	{
		return null;
	}

	public virtual bool HasBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => false;

	public virtual BlockActivationCommand[] GetBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing) => new BlockActivationCommand[0];

	/// <summary>Runs the named command a player chose; true when it was done.</summary>
	public virtual bool OnBlockActivated(string _commandName, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player) => false;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void PlaceBlock(WorldBase _world, BlockPlacement.Result _bpResult, EntityAlive _ea)
	{
		_world.SetBlockRPC(_bpResult.blockPos, _bpResult.blockValue);
	}

	/// <summary>Called once the block's model is loaded or changed; only draws.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void OnBlockEntityTransformAfterActivated(WorldBase _world, Vector3i _blockPos, int _cIdx, BlockValue _blockValue, BlockEntityData _ebcd)
	{
	}
	/// <summary>The block's colour on the map: its MapColor; the normal and height do not change it here.</summary>
	public UnityEngine.Color GetMapColor(BlockValue _blockValue, UnityEngine.Vector3 _normal, int _yPos) => MapColor;

	/// <summary>Registers a block under the next free id and calls its Init, as the host does when it loads blocks.xml.</summary>
	public static T Register<T>(string _name, T _block) where T : Block
	{
		_block.blockName = _name;
		_block.blockID = list.Length;
		var grown = new Block[list.Length + 1];
		list.CopyTo(grown, 0);
		grown[_block.blockID] = _block;
		list = grown;
		nameToBlock[_name] = _block;
		_block.Init();
		return _block;
	}

	public static Block GetBlockByName(string _blockName, bool _caseInsensitive = false)
	{
		if (_blockName == null)
		{
			return null;
		}
		if (nameToBlock.TryGetValue(_blockName, out Block block))
		{
			return block;
		}
		if (_caseInsensitive)
		{
			foreach (KeyValuePair<string, Block> pair in nameToBlock)
			{
				if (string.Equals(pair.Key, _blockName, System.StringComparison.OrdinalIgnoreCase))
				{
					return pair.Value;
				}
			}
		}
		return null;
	}

	public static BlockValue GetBlockValue(string _blockName, bool _caseInsensitive = false)
	{
		Block block = GetBlockByName(_blockName, _caseInsensitive);
		return block == null ? BlockValue.Air : new BlockValue(block.blockID);
	}

	public enum DestroyedResult
	{
		Keep,
		Downgrade,
		Remove
	}

	/// <summary>Nonzero for blocks the path finder doesn't stand on (doors, ladders ...).</summary>
	public int PathType;
	public bool isElevator;

	public bool IsElevator(int _rotation) => isElevator;

	public enum EnumDisplayInfo
	{
		None,
		Name,
		Description,
		Custom
	}

	/// <summary>What the prompt shows for a block without commands.</summary>
	public EnumDisplayInfo DisplayInfo;
	public bool IsCollideMovement = true;
	public bool CanBlocksReplace;
	public bool isMultiBlock;
	public bool isOversized;
	/// <summary>How far a player may be to use the block.</summary>
	public int activationDistance = 4;

	public int GetActivationDistanceSq() => activationDistance * activationDistance;

	public string GetLocalizedBlockName() => Localization.Get(blockName);

	public virtual string GetCustomDescription(Vector3i _blockPos, BlockValue _bv) => "";
	/// <summary>What repairing the block fully costs.</summary>
	public List<SItemNameCount> RepairItems;

	public struct SItemNameCount
	{
		public string ItemName;
		public int Count;
	}
}
