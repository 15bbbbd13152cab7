/*
 * Toggles a debug view that moves either the local player's model or the nearby zombies' models to
 * a different render layer. The toggle state is kept in two custom variables on the player's
 * buffs. Execute runs only on a client with a local player. The "option" XML attribute chooses
 * which toggle runs, and any other value does nothing.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine.Scripting;

public class MinEventActionChangeModelLayer : MinEventActionRemoveBuff
{
    private string strOption = "";

    public override void Execute(MinEventParams _params)
    {
        // A dedicated server has no local player to render, so the action stops there.
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        EntityPlayerLocal player = _params.Self as EntityPlayerLocal;
        if (player != null)
        {
            if (strOption == "player")
            {
                // A cvar of 0 means the player is on the normal layer, so the model moves to layer
                // 2; otherwise it goes back to 24 and the cvar is cleared.
                if (player.Buffs.GetCustomVar("$SetModelLayerPlayer") == 0f)
                {
                    player.Buffs.SetCustomVar("$SetModelLayerPlayer", 1f);
                    player.SetModelLayer(2, true);
                    GameManager.ShowTooltip(player, "SET PLAYER MODEL LAYER TO 2");
                }
                else
                {
                    player.Buffs.SetCustomVar("$SetModelLayerPlayer", 0f);
                    player.SetModelLayer(24, true);
                    GameManager.ShowTooltip(player, "SET PLAYER MODEL LAYER TO 24");
                }
            }
            else if (strOption == "zombies")
            {
                // The search box spans 50 units on each side in x and z, 50 below the player and
                // 30 above. For a player at y = 10 it covers y from -40 to 40.
                int num = 50;
                List<Entity> entitiesInBounds = player.world.GetEntitiesInBounds(typeof(EntityZombieSDX), BoundsUtils.BoundsForMinMax(player.position.x - num, player.position.y - 50f, player.position.z - num, player.position.x + num, player.position.y + 30f, player.position.z + num), new List<Entity>());
                // The old value is read before the toggle below, and the loop uses it. An old
                // value of 0 sends every zombie to layer 2 while the cvar becomes 1.
                float customVar = player.Buffs.GetCustomVar("$SetModelLayerZombies");
                if (player.Buffs.GetCustomVar("$SetModelLayerZombies") == 0f)
                {
                    player.Buffs.SetCustomVar("$SetModelLayerZombies", 1f);
                    GameManager.ShowTooltip(player, "SET SURROUNDING ZOMBIE MODEL LAYERS TO 2");
                }
                else
                {
                    player.Buffs.SetCustomVar("$SetModelLayerZombies", 0f);
                    GameManager.ShowTooltip(player, "SET SURROUNDING ZOMBIE MODEL LAYERS TO 0");
                }
                foreach (EntityZombieSDX item in entitiesInBounds)
                {
                    if (customVar == 0f)
                    {
                        item.SetModelLayer(2, true);
                    }
                    else
                    {
                        item.SetModelLayer(0, true);
                    }
                }
            }
        }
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
        // Only the exact name "option" is taken; any other attribute is left unclaimed by
        // returning false.
        if (name == "option")
        {
            strOption = _attribute.Value;
            return true;
        }
        return false;
    }
}
