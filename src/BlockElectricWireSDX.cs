/*
 * Gives a wire block a cancel and a take command: take starts a timed pickup through
 * RebirthUtilities.TakeItemWithTimer unless the block sits in a trader area, and both commands are
 * enabled only on land the local player's claim protects.
 */
using UnityEngine;

public class BlockElectricWireSDX : BlockElectricWire
{
    /// <summary>
    /// One array serves every activation, and GetBlockActivationCommands sets the enabled flags on
    /// it before returning it.
    /// </summary>
    private BlockActivationCommand[] cmds = new BlockActivationCommand[2]
    {
      new BlockActivationCommand("cancel", "x", false, false),
      new BlockActivationCommand("take", "hand", false, false)
    };
    public bool canPickUpBlock = true;

    public override bool OnBlockActivated(
      string _commandName,
      WorldBase _world,
      int _cIdx,
      Vector3i _blockPos,
      BlockValue _blockValue,
      EntityPlayerLocal _player)
    {
        // A child cell of a multi-block passes the call on to the parent's position and block
        // value, so the command acts on the whole block once.
        if (_blockValue.ischild)
        {
            Vector3i _blockPos1 = _blockValue.Block.multiBlockPos.GetParentPos(_blockPos, _blockValue);
            BlockValue _blockValue1 = _world.GetBlock(_blockPos1);
            return OnBlockActivated(_commandName, _world, _cIdx, _blockPos1, _blockValue1, _player);
        }
        if (_commandName == this.cmds[0].text)
        {
            return false;
        }
        else if (_commandName == this.cmds[1].text)
        {
            if (((World)_world).IsWithinTraderArea(_blockPos))
            {
                Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0.0f, false, false);
                GameManager.ShowTooltip(_player, Localization.Get("ttBelongsToTrader", false), string.Empty, "ui_denied", (ToolTipEvent)null, false);
                return false;
            }
            else
            {
                // The timer length is the TakeDelay inherited from the base wire block.
                RebirthUtilities.TakeItemWithTimer(_world, _cIdx, _blockPos, _blockValue, _player, (float)this.TakeDelay, (ItemActionData)null, "", 1, false);
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public override string GetActivationText(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        return "";
    }

    public override BlockActivationCommand[] GetBlockActivationCommands(
      WorldBase _world,
      BlockValue _blockValue,
      int _clrIdx,
      Vector3i _blockPos,
      EntityAlive _entityFocusing)
    {
        // Both commands follow one rule: the block must be on land protected for the persistent
        // local player, and canPickUpBlock must be true.
        bool allowed = _world.IsMyLandProtectedBlock(_blockPos, _world.GetGameManager().GetPersistentLocalPlayer(), false);
        this.cmds[0].enabled = (allowed && this.canPickUpBlock);
        this.cmds[1].enabled = (allowed && this.canPickUpBlock);
        return this.cmds;
    }
}
