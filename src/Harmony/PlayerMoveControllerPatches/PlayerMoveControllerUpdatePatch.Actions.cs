using InControl;

namespace Harmony.PlayerMoveControllerPatches
{
    public partial class PlayerMoveControllerUpdatePatch
    {
        /// <summary>
        /// The PC keys for the player's windows: inventory (the backpack), map and stats (the
        /// character window). A key opens its window, or closes it when it is already open. Not
        /// while the player is dead or a text field has the input. True when a key was used.
        /// </summary>
        private static bool CheckPlayerActions(PlayerMoveController controller, LocalPlayerUI playerUI, EntityPlayerLocal player)
        {
            if (player.IsDead() || playerUI.windowManager.IsInputActive())
                return false;
            PlayerActionsLocal input = controller.playerInput;
            return ToggleWindow(playerUI, input.Inventory, "backpack") | ToggleWindow(playerUI, input.Map, "map") | ToggleWindow(playerUI, input.Character, "character");
        }

        private static bool ToggleWindow(LocalPlayerUI playerUI, PlayerAction action, string windowName)
        {
            if (!action.WasPressed)
                return false;
            if (playerUI.windowManager.IsWindowOpen(windowName))
                playerUI.windowManager.Close(windowName);
            else
                playerUI.windowManager.Open(windowName, true);
            return true;
        }
    }
}
