/*
 * Changes each target's faction through the "$faction" cvar and drops its current attack and
 * revenge targets. The faction name comes from the XML "value" attribute.
 */
using System.Xml.Linq;
using UnityEngine.Scripting;

public class MinEventActionFactionChangeSDX : MinEventActionRemoveBuff
{
    private string Faction = "";

    public override void Execute(MinEventParams _params)
    {
        for (int i = 0; i < targets.Count; i++)
        {
            EntityAlive entityAlive = targets[i];
            if (entityAlive == null)
            {
                continue;
            }
            // "original" stores 0. Any other name is turned into an id by
            // RebirthUtilities.GetFactionID.
            if (Faction == "original")
            {
                entityAlive.Buffs.SetCustomVar("$faction", 0, true);
            }
            else
            {
                entityAlive.Buffs.SetCustomVar("$faction", RebirthUtilities.GetFactionID(Faction), true);
            }
            // Both targets are cleared so that enemies picked under the old faction are not
            // carried over.
            entityAlive.attackTarget = null;
            entityAlive.SetRevengeTarget(null);
        }
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        bool result = base.ParseXmlAttribute(_attribute);
        if (!result)
        {
            // The faction name stays an empty string if the attribute is absent, and an empty name
            // is still passed to GetFactionID.
            if (_attribute.Name == "value")
            {
                Faction = _attribute.Value;
                return true;
            }
        }
        return result;
    }
}
