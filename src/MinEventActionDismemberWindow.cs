/*
 * On a client with a local player, asks that player's window manager to open a window. The
 * "action" XML attribute is stored in a field during parsing.
 */
using System.Xml.Linq;
using UnityEngine.Scripting;

public class MinEventActionDismemberWindow : MinEventActionRemoveBuff
{
    private string action = "";

    public override void Execute(MinEventParams _params)
    {
        // A dedicated server has no player UI, so nothing is opened there.
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        EntityPlayerLocal player = _params.Self as EntityPlayerLocal;
        if (player == null)
        {
            return;
        }
        LocalPlayerUI uIForPlayer = LocalPlayerUI.GetUIForPlayer(player);
        // The window name passed is an empty string, and the stored action field does not take
        // part in the call.
        uIForPlayer.windowManager.Open("", true, false, true);
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        if (base.ParseXmlAttribute(_attribute))
        {
            return true;
        }
        XName name = _attribute.Name;
        if (name == null)
        {
            return false;
        }
        // The attribute name must be exactly "action"; other names are left for other parsers by
        // returning false.
        if (name == "action")
        {
            action = _attribute.Value;
            return true;
        }
        return false;
    }
}
