/*
 * On a client, empties the local player's backpack and toolbelt and gives back the weapon buff of
 * the active class. It then opens the "PermadeathRebirth" window.
 */
using UnityEngine.Scripting;

public class MinEventActionLoseInventoryRebirth : MinEventActionRemoveBuff
{
    public override void Execute(MinEventParams _params)
    {
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        EntityPlayerLocal entityPlayerLocal = _params.Self as EntityPlayerLocal;
        if (entityPlayerLocal == null)
        {
            return;
        }
        LocalPlayerUI uIForPlayer = LocalPlayerUI.GetUIForPlayer(entityPlayerLocal);
        XUiM_PlayerInventory playerInventory = uIForPlayer.xui.PlayerInventory;
        // Both containers are emptied before the weapon buff is added.
        playerInventory.Backpack.Clear();
        playerInventory.Toolbelt.Clear();
        // The active class is stored as a number and matched against the values in localClasses.
        // The first match adds the buff "ZalroDexGive" + key + "Weapon"; no match adds no buff.
        float customVar = entityPlayerLocal.Buffs.GetCustomVar("$ActiveClass_FR");
        string text;
        foreach (string key in RebirthVariables.localClasses.Keys)
        {
            if (RebirthVariables.localClasses[key] == customVar)
            {
                entityPlayerLocal.Buffs.AddBuff("ZalroDexGive" + key + "Weapon", -1, true);
                break;
            }
        }
        text = "PermadeathRebirth";
        // The window opens even when no class matched.
        uIForPlayer.windowManager.Open(text, true, false, true);
    }
}
