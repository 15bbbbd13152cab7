/// <summary>
/// When Value is "self", removes one of the primary player's waypoints: the first within 2 blocks
/// of the dialog's respondent on each axis whose name matches the NPC's localized entity class
/// name, ignoring case and outer spaces.
/// </summary>
public class DialogActionRemoveWaypointRebirth : BaseDialogAction
{
	public override void PerformAction(EntityPlayer player)
	{
		LocalPlayerUI uiforPlayer = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
		bool flag = !string.IsNullOrEmpty(Value) && Value.ToLower() == "self";
		if (flag)
		{
			EntityNPC respondent = uiforPlayer.xui.Dialog.Respondent;
			bool flag2 = (object)respondent != null;
			if (flag2)
			{
				EntityPlayerLocal primaryPlayer = GameManager.Instance.World.GetPrimaryPlayer();
				Vector3i vector3i = World.worldToBlockPos(respondent.position);
				foreach (Waypoint waypoint in primaryPlayer.Waypoints.Collection.list)
				{
					// For example, an NPC at block (100, 60, -20) matches a waypoint at (102, 58,
					// -19) but not one at (103, 60, -20).
					bool flag3 = waypoint.pos.x <= vector3i.x + 2 && waypoint.pos.x >= vector3i.x - 2 && waypoint.pos.y <= vector3i.y + 2 && waypoint.pos.y >= vector3i.y - 2 && waypoint.pos.z <= vector3i.z + 2 && waypoint.pos.z >= vector3i.z - 2 && waypoint.name.Text.ToLower().Trim() == Localization.Get(respondent.EntityClass.entityClassName).ToLower().Trim();
					if (flag3)
					{
						primaryPlayer.Waypoints.Collection.Remove(waypoint);
						NavObjectManager.Instance.UnRegisterNavObject(waypoint.navObject);
						XUiV_Window window = uiforPlayer.xui.GetWindow("mapTracking");
						bool flag4 = window != null;
						if (flag4)
						{
							((XUiC_MapWaypointList)window.Controller.GetChildById("waypointList")).UpdateWaypointsList(null);
						}
						// Stops after the first match, so the loop doesn't go on over the list it
						// just removed from.
						break;
					}
				}
			}
		}
	}
}
