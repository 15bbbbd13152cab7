/*
 * Raises one named perk of the local player by a single level, up to the perk's maximum. The perk
 * name comes from the XML "perkName" attribute.
 */
using System.Xml.Linq;

using UnityEngine;
using UnityEngine.Scripting;

public class MinEventActionIncreasePerkRebirth : MinEventActionRemoveBuff
{
    private string perkName = "";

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
        ProgressionValue progressionValue = entityPlayerLocal.Progression.GetProgressionValue(perkName);
        // An unknown perk name gives null and the action does nothing.
        if (progressionValue == null)
        {
            return;
        }
        int maxLevel = progressionValue.ProgressionClass.MaxLevel;
        // Example: with MaxLevel 5, level 4 becomes 5 and level 5 stays at 5.
        if (progressionValue.Level < maxLevel)
        {
            progressionValue.Level++;
            // Both changed flags are raised so the new level is treated as a change to progression
            // and player stats.
            entityPlayerLocal.Progression.bProgressionStatsChanged = true;
            entityPlayerLocal.bPlayerStatsChanged = true;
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
        if (name == "perkName")
        {
            perkName = _attribute.Value;
            return true;
        }
        return false;
    }
}
