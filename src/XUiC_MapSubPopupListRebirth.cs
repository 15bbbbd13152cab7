/// <summary>
/// The map's waypoint icon chooser. Its icons (XUiC_MapSubPopupEntry) are laid out column-first:
/// RebirthVariables.waypointIconRows to a column, each waypointIconWidth wide and
/// waypointIconHeight high, the same grid the waypoint name prompt is placed by.
/// </summary>
public class XUiC_MapSubPopupListRebirth : XUiController
{
    /// <summary>
    /// Numbers the icons in their order and puts each back in its grid cell, shown; done each time
    /// the chooser opens. With 5 rows, icon 7 sits in column 1, row 2: (40, -60).
    /// </summary>
    public void ResetList()
    {
        XUiC_MapSubPopupEntry[] entries = GetChildrenByType<XUiC_MapSubPopupEntry>();
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i].index = i;
            entries[i].ViewComponent.Position = new Vector2i(i / RebirthVariables.waypointIconRows * RebirthVariables.waypointIconWidth, i % RebirthVariables.waypointIconRows * -RebirthVariables.waypointIconHeight);
            entries[i].ViewComponent.IsVisible = true;
        }
    }
}
