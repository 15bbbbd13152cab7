/*
 * Places a block that turns itself into air after a configured number of scheduled updates. Adding
 * the block attaches a TileEntityTimedBlockRebirth whose counter starts at zero. On the server
 * outside edit mode, the block then reads its Duration property and schedules an update every 20
 * ticks. Each UpdateTick raises the counter and reschedules until the total is reached, then
 * writes placeholder-mapped air over the block, and over four neighbours when the block has one
 * specific name. Removing the block calls OnDestroy on its tile entity and detaches it.
 */
using System;
using UnityEngine;
using HarmonyLib;

public class BlockTempBlockRebirth : Block
{

    public override bool AllowBlockTriggers
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Number of updates before replacement, read from the Duration property in OnBlockAdded. It
    /// sits on the block object rather than the tile entity, so every placement writes the same
    /// field. With no Duration property it stays 0, and the first update already replaces the
    /// block.
    /// </summary>
    public int totalDuration = 0;

    public BlockTempBlockRebirth()
    {
        // Marks the block as owning a tile entity, which holds the per-position update counter.
        HasTileEntity = true;
    }

    public override void Init()
    {
        base.Init();
    }

    protected virtual void addTileEntity(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        TileEntityTimedBlockRebirth tileEntityTempBlockRebirth = new TileEntityTimedBlockRebirth(_chunk);
        tileEntityTempBlockRebirth.localChunkPos = World.toBlock(_blockPos);
        // Starting at 0 means the first UpdateTick makes the counter 1.
        tileEntityTempBlockRebirth.duration = 0;
        _chunk.AddTileEntity(tileEntityTempBlockRebirth);
    }

    protected virtual void removeTileEntity(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        _chunk.RemoveTileEntityAt<TileEntityTimedBlockRebirth>((World) world, World.toBlock(_blockPos));
    }

    public override void OnBlockRemoved(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockRemoved(world, _chunk, _blockPos, _blockValue);
        // The tile entity is fetched and told OnDestroy before removeTileEntity detaches it, so
        // its cleanup runs while it is still in the chunk.
        TileEntityTimedBlockRebirth tileEntityTimedBlockRebirth = world.GetTileEntity(_chunk.ClrIdx, _blockPos) as TileEntityTimedBlockRebirth;
        if (tileEntityTimedBlockRebirth != null)
        {
            tileEntityTimedBlockRebirth.OnDestroy();
        }

        removeTileEntity(world, _chunk, _blockPos, _blockValue);
    }

    public override void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
        // The tile entity is added on every side, but the checks below keep scheduling to the
        // server and out of edit mode, so clients and the editor never count down.
        addTileEntity(_world, _chunk, _blockPos, _blockValue);
        if (!ConnectionManager.Instance.IsServer) return;
        if (GameManager.Instance.IsEditMode()) return;
        _blockValue.meta = (byte)0;
        if (this.Properties.Values.ContainsKey("Duration"))
        {
            // int.Parse throws if the property is not a whole number.
            totalDuration = int.Parse(this.Properties.Values["Duration"]);
        }

        // The first update comes after 20 ticks, and UpdateTick schedules each later one.
        _world.GetWBT().AddScheduledBlockUpdate(_chunk.ClrIdx, _blockPos, blockID, 20UL);
    }

    public override bool UpdateTick(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, bool _bRandomTick, ulong _ticksIfLoaded, GameRandom _rnd)
    {
        // Without a tile entity nothing is counted or rescheduled, and the block stays as it is.
        TileEntityTimedBlockRebirth tileEntityTempBlockRebirth = _world.GetTileEntity(_clrIdx, _blockPos) as TileEntityTimedBlockRebirth;
        if (tileEntityTempBlockRebirth != null)
        {
            tileEntityTempBlockRebirth.duration++;
            // With Duration 3, updates one and two raise the counter to 1 and 2 and reschedule.
            // The third makes it 3, fails this test and replaces the block, and no further update
            // is scheduled.
            if (tileEntityTempBlockRebirth.duration < totalDuration)
            {
                _world.GetWBT().AddScheduledBlockUpdate(_clrIdx, _blockPos, blockID, 20UL);
            }
            else
            {
                BlockValue replacementBlockValue;
                int defenseBlockx = _blockPos.x;
                int defenseBlocky = _blockPos.y;
                int defenseBlockz = _blockPos.z;
                Chunk defensechunk = (Chunk) _world.GetChunkFromWorldPos(_blockPos);
                // Only this block name also clears the four horizontal neighbours at x-2, x+2, z-2
                // and z+2 on the same y.
                if (_blockValue.Block.GetBlockName() == "ZalroDexTemporaryDefenseBlock:billboard")
                {
                    defenseBlockx = _blockPos.x - 2;
                    defenseBlocky = _blockPos.y;
                    defenseBlockz = _blockPos.z;
                    replacementBlockValue = Block.GetBlockValue("air", true);
                    // Air goes through the placeholder map with no tags, and the result is written
                    // with SetBlockRPC.
                    replacementBlockValue = BlockPlaceholderMap.Instance.Replace(replacementBlockValue, _world.GetGameRandom(), defensechunk, defenseBlockx, defenseBlocky, defenseBlockz, FastTags<TagGroup.Global>.none, false, true);
                    _world.SetBlockRPC(_clrIdx, new Vector3i(defenseBlockx, defenseBlocky, defenseBlockz), replacementBlockValue);
                    defenseBlockx = _blockPos.x + 2;
                    defenseBlocky = _blockPos.y;
                    defenseBlockz = _blockPos.z;
                    replacementBlockValue = Block.GetBlockValue("air", true);
                    replacementBlockValue = BlockPlaceholderMap.Instance.Replace(replacementBlockValue, _world.GetGameRandom(), defensechunk, defenseBlockx, defenseBlocky, defenseBlockz, FastTags<TagGroup.Global>.none, false, true);
                    _world.SetBlockRPC(_clrIdx, new Vector3i(defenseBlockx, defenseBlocky, defenseBlockz), replacementBlockValue);
                    defenseBlockx = _blockPos.x;
                    defenseBlocky = _blockPos.y;
                    defenseBlockz = _blockPos.z - 2;
                    replacementBlockValue = Block.GetBlockValue("air", true);
                    replacementBlockValue = BlockPlaceholderMap.Instance.Replace(replacementBlockValue, _world.GetGameRandom(), defensechunk, defenseBlockx, defenseBlocky, defenseBlockz, FastTags<TagGroup.Global>.none, false, true);
                    _world.SetBlockRPC(_clrIdx, new Vector3i(defenseBlockx, defenseBlocky, defenseBlockz), replacementBlockValue);
                    defenseBlockx = _blockPos.x;
                    defenseBlocky = _blockPos.y;
                    defenseBlockz = _blockPos.z + 2;
                    replacementBlockValue = Block.GetBlockValue("air", true);
                    replacementBlockValue = BlockPlaceholderMap.Instance.Replace(replacementBlockValue, _world.GetGameRandom(), defensechunk, defenseBlockx, defenseBlocky, defenseBlockz, FastTags<TagGroup.Global>.none, false, true);
                    _world.SetBlockRPC(_clrIdx, new Vector3i(defenseBlockx, defenseBlocky, defenseBlockz), replacementBlockValue);
                }
                defenseBlockx = _blockPos.x;
                defenseBlocky = _blockPos.y;
                defenseBlockz = _blockPos.z;
                // The block's own position is always replaced, after any neighbours.
                replacementBlockValue = Block.GetBlockValue("air", true);
                replacementBlockValue = BlockPlaceholderMap.Instance.Replace(replacementBlockValue, _world.GetGameRandom(), defensechunk, defenseBlockx, defenseBlocky, defenseBlockz, FastTags<TagGroup.Global>.none, false, true);
                _world.SetBlockRPC(_clrIdx, new Vector3i(defenseBlockx, defenseBlocky, defenseBlockz), replacementBlockValue);
            }
        }

        return true;
    }
}
