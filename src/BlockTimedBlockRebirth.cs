/*
 * Counts scheduled updates like the temporary block, then beeps and explodes. Init builds
 * ExplosionData from the block's properties. OnBlockAdded attaches a TileEntityTimedBlockRebirth
 * and, on the server outside edit mode, starts 20-tick updates. UpdateTick stays silent until the
 * counter reaches Duration, beeps on each of the next six updates, and then explodes. A block
 * destroyed by another explosion sets itself off with a 0.33 chance.
 */
using UnityEngine;
using HarmonyLib;

public class BlockTimedBlockRebirth : Block
{

    protected ExplosionData explosion;

    /// <summary>
    /// Read from Duration in OnBlockAdded. If the property is absent it stays 0, so counter values
    /// 1 to 5 beep and update 6 explodes.
    /// </summary>
    public int totalDuration = 0;

    /// <summary>
    /// Sound name played on each warning update.
    /// </summary>
    private string TriggerSound = "charge_beep";

    public override void Init()
    {
        base.Init();
        // Built once per block object, so every placement shares the same explosion settings.
        explosion = new ExplosionData(this.Properties, null);
    }

    protected virtual void addTileEntity(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        TileEntityTimedBlockRebirth tileEntityTempBlockRebirth = new TileEntityTimedBlockRebirth(_chunk);
        tileEntityTempBlockRebirth.localChunkPos = World.toBlock(_blockPos);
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
        addTileEntity(_world, _chunk, _blockPos, _blockValue);
        // Clients and edit mode get the tile entity but no countdown.
        if (!ConnectionManager.Instance.IsServer) return;
        if (GameManager.Instance.IsEditMode()) return;
        _blockValue.meta = (byte)0;
        if (this.Properties.Values.ContainsKey("Duration"))
        {
            totalDuration = int.Parse(this.Properties.Values["Duration"]);
        }

        _world.GetWBT().AddScheduledBlockUpdate(_chunk.ClrIdx, _blockPos, blockID, 20UL);
    }

    public override Block.DestroyedResult OnBlockDestroyedByExplosion(WorldBase _world, int _clrIdx, Vector3i _pos, BlockValue _blockValue, int _playerIdx)
    {
        // When the random float is below 0.33, the block explodes itself and is removed. Otherwise
        // it is kept.
        if (_world.GetGameRandom().RandomFloat < 0.33f)
        {
            this.explode(_world, _clrIdx, _pos.ToVector3(), _playerIdx);
            return Block.DestroyedResult.Remove;
        }
        else
        {
            return Block.DestroyedResult.Keep;
        }
    }

    private void explode(WorldBase _world, int _clrIdx, Vector3 _pos, int _entityId)
    {
        ChunkCluster chunkCluster = _world.ChunkClusters[_clrIdx];
        if (chunkCluster != null)
        {
            // Adding half a block moves the blast to the block's centre before the cluster maps it
            // to world space.
            _pos = chunkCluster.ToWorldPosition(_pos + new Vector3(0.5f, 0.5f, 0.5f));
        }

        _world.GetGameManager().ExplosionServer(_clrIdx, _pos, World.worldToBlockPos(_pos), Quaternion.identity, explosion, -1, 0.1f, true, null);
    }

    public override bool UpdateTick(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, bool _bRandomTick, ulong _ticksIfLoaded, GameRandom _rnd)
    {
        TileEntityTimedBlockRebirth tileEntityTempBlockRebirth = _world.GetTileEntity(_clrIdx, _blockPos) as TileEntityTimedBlockRebirth;
        if (tileEntityTempBlockRebirth != null)
        {
            tileEntityTempBlockRebirth.duration++;
            // With Duration 10, updates 1 to 9 reschedule silently, updates 10 to 15 beep and
            // reschedule (six beeps), and update 16 explodes without rescheduling.
            if (tileEntityTempBlockRebirth.duration < totalDuration)
            {
                _world.GetWBT().AddScheduledBlockUpdate(_clrIdx, _blockPos, blockID, 20UL);
            }
            else if (tileEntityTempBlockRebirth.duration >= totalDuration && tileEntityTempBlockRebirth.duration < totalDuration + 6)
            {
                // The sound is placed at the block's integer corner coordinates, not at its
                // centre.
                GameManager.Instance.PlaySoundAtPositionServer(new Vector3((float)_blockPos.x, (float)_blockPos.y, (float)_blockPos.z), TriggerSound, AudioRolloffMode.Logarithmic, 5);
                _world.GetWBT().AddScheduledBlockUpdate(_clrIdx, _blockPos, blockID, 20UL);
            }
            else
            {
                // Final explosion
                explode(_world, _clrIdx, _blockPos.ToVector3(), -1);
            }
        }

        return true;
    }
}
