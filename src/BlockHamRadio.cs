/*
 * Defines a radio block with two commands: one opens the ManageNPCs window, and the other picks
 * the block up on a timer unless it stands in a trader area. The block accepts block triggers.
 * When triggered, it turns into its DowngradeBlock if that is not air, and it plays an unlocking
 * sound for nearby players. Pickup settings come from the TakeDelay and canPickUpBlock properties
 * in Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockHamRadio : Block
{
    /// <summary>
    /// GetBlockActivationCommands sets the enabled flags on this shared public array each time it
    /// is called.
    /// </summary>
    public BlockActivationCommand[] cmds = new BlockActivationCommand[2]
    {
      new BlockActivationCommand("TeleportHires", "followers", false, false),
      new BlockActivationCommand("take", "hand", false, false)
    };
    public float TakeDelay = RebirthVariables.takeDelay;
    public bool canPickUpBlock = true;

    public override void OnTriggered(
      EntityPlayer _player,
      WorldBase _world,
      int _cIdx,
      Vector3i _blockPos,
      BlockValue _blockValue,
      List<BlockChangeInfo> _blockChanges,
      BlockTrigger _triggeredBy)
    {
        base.OnTriggered(_player, _world, _cIdx, _blockPos, _blockValue, _blockChanges, _triggeredBy);
        // The downgrade block goes through BlockPlaceholderMap, seeded by the world random and the
        // block's x and z, so a placeholder resolves to a concrete block. Rotation and meta are
        // carried over from the triggered block.
        if (!this.DowngradeBlock.isair)
        {
            BlockValue blockValue = this.DowngradeBlock;
            blockValue = BlockPlaceholderMap.Instance.Replace(blockValue, _world.GetGameRandom(), _blockPos.x, _blockPos.z, false);
            blockValue.rotation = _blockValue.rotation;
            blockValue.meta = _blockValue.meta;
            _world.SetBlockRPC(_cIdx, _blockPos, blockValue, blockValue.Block.Density);
        }
        // The offset of half a block makes the sound play from the block's center.
        Vector3 worldPos = _blockPos.ToVector3() + Vector3.one * 0.5f;
        Audio.Manager.BroadcastPlayByLocalPlayer(worldPos, "Misc/unlocking");
    }

    public override bool IsWaterBlocked(
      IBlockAccess _world,
      Vector3i _blockPos,
      BlockValue _blockValue,
      BlockFaceFlag _sides)
    {
        // Reports water as blocked on every side passed in.
        return true;
    }

    public override bool AllowBlockTriggers
    {
        get
        {
            return true;
        }
    }

    public override void Init()
    {
        base.Init();
        if (this.Properties.Values.ContainsKey("TakeDelay"))
        {
            this.TakeDelay = StringParsers.ParseFloat(this.Properties.Values["TakeDelay"]);
        }
        if (this.Properties.Values.ContainsKey("canPickUpBlock"))
        {
            StringParsers.TryParseBool(this.Properties.Values["canPickUpBlock"], out this.canPickUpBlock);
        }
    }

    public override string GetActivationText(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        Block block = _blockValue.Block;
        // No prompt is shown unless the block can be picked up by its definition or the focusing
        // entity has a positive CanPickupSpecialBlocks effect for its tags, and the local player
        // may also pick up blocks at this spot.
        if (!this.CanPickup && (double)EffectManager.GetValue(PassiveEffects.CanPickupSpecialBlocks, (ItemValue)null, 0.0f, _entityFocusing, (Recipe)null, _blockValue.Block.Tags, true, true, true, true, true, 1, true, false) <= 0.0)
            return (string)null;
        if (!_world.CanPickupBlockAt(_blockPos, _world.GetGameManager().GetPersistentLocalPlayer()))
            return (string)null;
        // The prompt names PickedUpItemValue if it is set, else PickupTarget, else the block's own
        // name, localized and placed into the pickupPrompt format.
        string _res = block.GetBlockName();
        if (!string.IsNullOrEmpty(block.PickedUpItemValue))
            _res = block.PickedUpItemValue;
        else if (!string.IsNullOrEmpty(block.PickupTarget))
            _res = block.PickupTarget;
        return string.Format(Localization.Get("pickupPrompt", false), (object)Localization.Get(_res, false));
    }

    public override bool OnBlockActivated(
      string _commandName,
      WorldBase _world,
      int _cIdx,
      Vector3i _blockPos,
      BlockValue _blockValue,
      EntityPlayerLocal _player)
    {
        if (_blockValue.ischild)
        {
            Vector3i _blockPos1 = _blockValue.Block.multiBlockPos.GetParentPos(_blockPos, _blockValue);
            BlockValue _blockValue1 = _world.GetBlock(_blockPos1);
            return OnBlockActivated(_commandName, _world, _cIdx, _blockPos1, _blockValue1, _player);
        }
        else if (_commandName == this.cmds[0].text)
        {
            // The call returns false when the player has no local UI, and the window stays closed.
            LocalPlayerUI uiForPlayer = LocalPlayerUI.GetUIForPlayer(_player);
            if (uiForPlayer != null)
            {
                uiForPlayer.windowManager.Open("ManageNPCs", true, false, true);
                return true;
            }
            return false;
        }
        else if (_commandName == this.cmds[1].text)
        {
            // A trader area at this position stops the take with a denied sound and tooltip.
            bool _isTrader = ((World)_world).GetTraderAreaAt(_blockPos) != null;
            if (_isTrader)
            {
                Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0.0f, false, false);
                GameManager.ShowTooltip(_player, Localization.Get("ttBelongsToTrader", false), string.Empty, "ui_denied", (ToolTipEvent)null, false);
                return false;
            }
            else
            {
                RebirthUtilities.TakeItemWithTimer(_world, _cIdx, _blockPos, _blockValue, _player, this.TakeDelay, (ItemActionData)null, "", 1, false);
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public override BlockActivationCommand[] GetBlockActivationCommands(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        // The window command is always offered, while take depends only on canPickUpBlock.
        this.cmds[0].enabled = true;
        this.cmds[1].enabled = this.canPickUpBlock;
        return this.cmds;
    }
}
