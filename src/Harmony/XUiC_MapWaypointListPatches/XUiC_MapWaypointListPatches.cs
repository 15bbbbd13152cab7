/*
 * A Harmony prefix replaces the waypoint list's remove action. When a waypoint is selected, it is
 * removed from the local player's collection and its map marker is unregistered. The list is then
 * rebuilt, the selection is cleared and a delete sound plays. With no selection only a denied
 * sound plays, and the original method never runs.
 */
using HarmonyLib;

namespace Harmony.XUiC_MapWaypointListPatches
{
    class XUiC_MapWaypointListPatches
    {
        [HarmonyPatch(typeof(XUiC_MapWaypointList))]
        [HarmonyPatch("onWaypointRemovePressed")]
        public class onWaypointRemovePressedPatch
        {
            public static bool Prefix(XUiC_MapWaypointList __instance, XUiController _sender, int _mouseButton)
            {
                EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
                Waypoint selectedWaypoint = __instance.GetSelectedWaypoint();

                if (selectedWaypoint != null)
                {
                    // The waypoint and its nav object are removed separately, so its map marker
                    // goes away along with the list entry.
                    entityPlayer.Waypoints.Collection.Remove(selectedWaypoint);
                    NavObjectManager.Instance.UnRegisterNavObject(selectedWaypoint.navObject);
                    // The list is rebuilt before the selection is cleared. The entry widget is
                    // deselected only if one is still held.
                    __instance.UpdateWaypointsList(null);
                    __instance.SelectedWaypoint = null;
                    if (__instance.SelectedWaypointEntry != null)
                    {
                        __instance.SelectedWaypointEntry.Selected = false;
                    }
                    Audio.Manager.PlayInsidePlayerHead("ui_waypoint_delete", -1, 0.0f, false, false);
                }
                else
                {
                    // Pressing remove with nothing selected changes no state and only plays the
                    // denied sound.
                    Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0.0f, false, false);
                }
                return false;

            }
        }
    }
}
