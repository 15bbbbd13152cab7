using UnityEngine;

/// <summary>
/// One hire's row in the Manage NPCs window. With the hire's entity loaded it is that companion's
/// entry; loaded or not, it shows the hire's name and where it was hired, as RebirthManager keeps
/// them.
/// </summary>
public class XUiC_HiredNPC : XUiC_CompanionEntry
{
    public string name = "";
    public int EntityID = -1;
    public Vector3 position;

    public override bool GetBindingValue(ref string value, string bindingName)
    {
        switch (bindingName)
        {
            case "hirename":
                value = name;
                return true;
            case "hireposition":
                value = new Vector3i(position.x, position.y, position.z).ToString();
                return true;
            case "hireloaded":
                // A hire whose entity is not loaded has no companion to show.
                value = (companion != null).ToString();
                return true;
        }
        return base.GetBindingValue(ref value, bindingName);
    }
}
