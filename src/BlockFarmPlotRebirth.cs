/*
 * Runs a farm plot block that keeps a water counter in a TileEntityFarmPlotRebirth. The tile
 * entity is created when the block is added, or when focus text is asked for and none exists, and
 * it is destroyed and removed along with the block. On the server, a scheduled block update keeps
 * firing at GetTickRate. Each UpdateTick raises the water count by one while the weather is wet,
 * caps it at WaterMax and sends the new count in a NetPackageUpdateFarmPlotRebirth. The focus text
 * shows the count only when RebirthVariables.customAdvancedFarming is set.
 */
using System;
using UnityEngine;

public class BlockFarmPlotRebirth : Block
{
    private BlockActivationCommand[] cmds = new BlockActivationCommand[2]
    {
      new BlockActivationCommand("cancel", "x", false, false),
      new BlockActivationCommand("take", "hand", false, false)
    };
    /// <summary>
    /// Holds the value GetTickRate last computed, because GetTickRate overwrites it on every call.
    /// </summary>
    public ulong TickRate = 1200;
    private float TakeDelay = RebirthVariables.takeDelay;

    /// <summary>
    /// This default cap is replaced from the WaterMax property on each UpdateTick and copied into
    /// the tile entity there.
    /// </summary>
    private int waterMax = 6;
    private bool canPickUpBlock = true;

    public BlockFarmPlotRebirth()
    {
        this.HasTileEntity = true;
    }

    public override bool HasBlockActivationCommands(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        return true;
    }

    public override int OnBlockDamaged(
      WorldBase _world,
      int _clrIdx,
      Vector3i _blockPos,
      BlockValue _blockValue,
      int _damagePoints,
      int _entityIdThatDamaged,
      ItemActionAttack.AttackHitInfo _attackHitInfo,
      bool _bUseHarvestTool,
      bool _bBypassMaxDamage,
      int _recDepth = 0)
    {
        Entity entity = _world.GetEntity(_entityIdThatDamaged);
        if (entity is EntityPlayer)
        {
            EntityPlayer entityPlayer = entity as EntityPlayer;
            if (entityPlayer)
            {
                if (entityPlayer.inventory.holdingItem.GetItemName().ToLower() == "meleehandplayer")
                {
                }
            }
        }
        return base.OnBlockDamaged(_world, _clrIdx, _blockPos, _blockValue, _damagePoints, _entityIdThatDamaged, _attackHitInfo, _bUseHarvestTool, _bBypassMaxDamage, 0);
    }


    public override ulong GetTickRate()
    {
        // The parsed float is cut to a whole number before it is multiplied by 20 ticks per
        // second. A TickRate of 60.5 therefore gives 60 * 20 = 1200 ticks, and that result is also
        // stored in the TickRate field.
        return this.TickRate = (ulong)StringParsers.ParseFloat(this.Properties.Values["TickRate"]) * 20U;
    }

    public override void Init()
    {

        base.Init();
        this.canPickUpBlock = true;
        // TakeDelay keeps RebirthVariables.takeDelay unless the block's properties supply a value.
        if (this.Properties.Values.ContainsKey("TakeDelay"))
        {
            this.TakeDelay = StringParsers.ParseFloat(this.Properties.Values["TakeDelay"]);
        }
        if (this.Properties.Values.ContainsKey("canPickUpBlock"))
        {
            StringParsers.TryParseBool(this.Properties.Values["canPickUpBlock"], out this.canPickUpBlock, 0, -1, true);
        }
    }

    protected virtual void addTileEntity(
  WorldBase world,
  Chunk _chunk,
  Vector3i _blockPos,
  BlockValue _blockValue)
    {
        // Every new plot starts with a water count of 0, and its tile entity is keyed by the
        // block's position inside its chunk.
        TileEntityFarmPlotRebirth _t = new TileEntityFarmPlotRebirth(_chunk);
        _t.localChunkPos = World.toBlock(_blockPos);
        _t.waterCount = 0;
        _chunk.AddTileEntity(_t);
    }

    protected virtual void removeTileEntity(
      WorldBase world,
      Chunk _chunk,
      Vector3i _blockPos,
      BlockValue _blockValue)
    {
        _chunk.RemoveTileEntityAt<TileEntityFarmPlotRebirth>((World)world, World.toBlock(_blockPos));
    }

    public override void OnBlockRemoved(
      WorldBase world,
      Chunk _chunk,
      Vector3i _blockPos,
      BlockValue _blockValue)
    {
        base.OnBlockRemoved(world, _chunk, _blockPos, _blockValue);
        // The tile entity is told to clean up with OnDestroy before removeTileEntity drops it from
        // the chunk.
        TileEntityFarmPlotRebirth _exists = world.GetTileEntity(_chunk.ClrIdx, _blockPos) as TileEntityFarmPlotRebirth;
        if (_exists != null)
        {
            _exists.OnDestroy();
        }
        this.removeTileEntity(world, _chunk, _blockPos, _blockValue);
    }

    public override void OnBlockAdded(
      WorldBase _world,
      Chunk _chunk,
      Vector3i _blockPos,
      BlockValue _blockValue)
    {

        base.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
        addTileEntity(_world, _chunk, _blockPos, _blockValue);
        // The tile entity is added on every side, but only a server outside edit mode schedules
        // the first update that starts the UpdateTick loop.
        if (!ConnectionManager.Instance.IsServer)
            return;

        if (GameManager.Instance.IsEditMode())
            return;
        _blockValue.meta = (byte)0;
        _world.GetWBT().AddScheduledBlockUpdate(_chunk.ClrIdx, _blockPos, this.blockID, this.GetTickRate());
    }

    public override string GetActivationText(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        string text = "";
        if (_world.GetTileEntity(_clrIdx, _blockPos) is TileEntityFarmPlotRebirth _te)
        {
            string waterColor = "e3dc5b";
            string fullColor = "5ed680";
            // The count uses waterColor until it equals the cap, and then both numbers use
            // fullColor. For example, 3 of 6 keeps the first color and 6 of 6 switches.
            if (_te.waterCount == _te.waterMax)
            {
                waterColor = fullColor;
            }
            if (RebirthVariables.customAdvancedFarming)
                text = Localization.Get("ttWaterContent", false) + " [[" + waterColor + "]" + _te.waterCount.ToString() + "[-]/[" + fullColor + "]" + _te.waterMax.ToString() + "[-]]";
        }
        else
        {
            // When no tile entity is found, one is created here and a block update is scheduled so
            // the watering loop starts. The text stays empty for this call.
            Chunk _chunk = (Chunk)_world.GetChunkFromWorldPos(_blockPos);
            this.addTileEntity(_world, _chunk, _blockPos, _blockValue);
            _world.GetWBT().AddScheduledBlockUpdate(_clrIdx, _blockPos, this.blockID, this.GetTickRate());
        }
        return text;
    }

    public override bool OnBlockActivated(
      string _commandName,
      WorldBase _world,
      int _cIdx,
      Vector3i _blockPos,
      BlockValue _blockValue,
      EntityPlayerLocal _player)
    {
        bool _res = false;
        if (_blockValue.ischild)
        {
            Vector3i _blockPos1 = _blockValue.Block.multiBlockPos.GetParentPos(_blockPos, _blockValue);
            BlockValue _blockValue1 = _world.GetBlock(_blockPos1);
            return OnBlockActivated(_commandName, _world, _cIdx, _blockPos1, _blockValue1, _player);
        }
        // Without a tile entity no command runs, and false is returned.
        if (_world.GetTileEntity(_cIdx, _blockPos) is TileEntityFarmPlotRebirth _temp)
        {

            if (_commandName == this.cmds[0].text)
            {
                _res = false;
            }
            else if (_commandName == this.cmds[1].text)
            {

                if (((World)_world).IsWithinTraderArea(_blockPos))
                {
                    Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0.0f, false, false);
                    GameManager.ShowTooltip(_player, Localization.Get("ttBelongsToTrader", false), string.Empty, "ui_denied", (ToolTipEvent)null, false);
                    return false;
                }
                RebirthUtilities.TakeItemWithTimer(_world, _cIdx, _blockPos, _blockValue, _player, (float)this.TakeDelay, (ItemActionData)null, "", 1, false);
                _res = true;
            }
            else
            {
                _res = false;
            }
            return _res;
        }
        else
        {
            return _res;
        }
    }
    public override BlockActivationCommand[] GetBlockActivationCommands(
WorldBase _world,
BlockValue _blockValue,
int _clrIdx,
Vector3i _blockPos,
EntityAlive _entityFocusing)
    {
        // Both commands are reported as disabled, whatever canPickUpBlock holds.
        this.cmds[0].enabled = false;
        this.cmds[1].enabled = false;
        return this.cmds;
    }


    public override bool UpdateTick(
          WorldBase _world,
          int _clrIdx,
          Vector3i _blockPos,
          BlockValue _blockValue,
          bool _bRandomTick,
          ulong _ticksIfLoaded,
          GameRandom _rnd)
    {
        if (!ConnectionManager.Instance.IsServer)
        {
            return false;
        }
        if (_world.GetTileEntity(_clrIdx, _blockPos) is TileEntityFarmPlotRebirth _te)
        {

            // WaterMax is read again from the properties on each tick, so the tile entity's cap
            // follows the block definition.
            if (this.Properties.Values.ContainsKey("WaterMax"))
            {
                this.Properties.ParseInt("WaterMax", ref this.waterMax);
                _te.waterMax = waterMax;
            }
            float _hot = WeatherManager.Instance.GetCurrentTemperatureValue();
            float _wet = 0;
            // At a current temperature of exactly 0, wetness comes from
            // RebirthUtilities.GetWeatherInfo at this position; otherwise it comes from the global
            // rainfall value. Either value is scaled by 10, and only a result above 0 adds water.
            if (_hot == 0)
                _wet = RebirthUtilities.GetWeatherInfo(_blockPos, "wet") * 10;
            else _wet = 10 * WeatherManager.Instance.GetCurrentRainfallValue();
            if (_wet > 0)
            {
                // The count rises by one per wet tick and is clamped to the cap: at 6 of 6 it goes
                // to 7 and back to 6, and the package is still sent.
                _te.waterCount = _te.waterCount + 1;
                if (_te.waterCount > _te.waterMax)
                {
                    _te.waterCount = _te.waterMax;

                }
                ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageUpdateFarmPlotRebirth>().Setup(_clrIdx, _blockPos, _te.waterCount), false, -1, -1, -1, new Vector3?(), 192);
            }
        }

        // A server reaches this line on every tick, wet or dry and with or without a tile entity,
        // so the update loop keeps rescheduling itself.
        _world.GetWBT().AddScheduledBlockUpdate(_clrIdx, _blockPos, this.blockID, this.GetTickRate());
        return false;
    }
}
