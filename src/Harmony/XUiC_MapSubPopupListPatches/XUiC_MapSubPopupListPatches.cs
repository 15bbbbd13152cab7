/*
 * Two Harmony patches position the map's waypoint popups. Pressing the entry that opens the
 * waypoint chooser moves the chooser beside the set-waypoint window, keeps it from sitting at a
 * negative y, shows it and resets its list. Pressing an icon in that chooser then places the name
 * prompt beside the pressed icon, using the chooser's position as the origin.
 */
using HarmonyLib;

namespace Harmony.XUiC_MapSubPopupListPatches
{
    // Fix the position for the name prompt
    [HarmonyPatch(typeof(XUiC_MapSubPopupEntry))]
    [HarmonyPatch("onPressed")]
    public class XUiC_MapSubPopupEntry_onPressed
    {
        static void Postfix(XUiC_MapSubPopupEntry __instance, int ___index)
        {
            // Icons fill a column of waypointIconRows rows before moving to the next column. The
            // +1 puts the prompt one column to the right of the pressed icon, and rows run
            // downward as negative y. For example, with 4 rows, width 50 and height 40, index 5
            // gives (100, -40).
            Vector2i vector2i = new Vector2i((___index / RebirthVariables.waypointIconRows + 1) * RebirthVariables.waypointIconWidth, ___index % RebirthVariables.waypointIconRows * -RebirthVariables.waypointIconHeight);
            XUiV_Window window = __instance.xui.GetWindow("mapAreaEnterWaypointName");
            Vector2i position = __instance.xui.GetWindow("mapAreaChooseWaypoint").Position;
            // The grid offset is relative to the chooser window, so adding the chooser's position
            // gives the prompt its place on screen.
            window.Position = vector2i + position;
        }


    }

    [HarmonyPatch(typeof(XUiC_MapPopupList))]
    [HarmonyPatch("onPressEntry2")]
    public static class onPressEntry2Patch
    {
        /// <summary>
        /// This always returns false, so the original onPressEntry2 never runs, whatever was
        /// pressed.
        /// </summary>
        private static bool Prefix(XUiC_MapPopupList __instance, XUiController _sender, int _mouseButton)
        {
            // Check what kind of entry was pressed
            XUiController xuiController = _sender as XUiC_MapPopupEntry;
            // A sender that is not a map popup entry does nothing.
            if (xuiController == null)
            {
                return false;
            }
            else
            {
                XUiV_Window window = __instance.xui.GetWindow("mapAreaSetWaypoint");
                XUiV_Window window2 = __instance.xui.GetWindow("mapAreaChooseWaypoint");
                int x = RebirthVariables.waypointIconWidth;
                // The chooser opens 199 units to the right of the set-waypoint window and one icon
                // width below it.
                window2.Position = window.Position + new Vector2i(199, -x);
                // If that leaves the chooser at a negative y, it is moved up by its own height.
                if (window2.Position.y < 0)
                    window2.Position = new Vector2i(window2.Position.x, window2.Position.y + window2.Size.y);
                window2.IsVisible = true;
                // The chooser's list is reset each time it opens.
                window2.Controller.GetChildByType<XUiC_MapSubPopupListRebirth>().ResetList();
                return false;
            }
        }
    }
}
