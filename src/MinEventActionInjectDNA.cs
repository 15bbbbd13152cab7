/*
 * Raises one genetic's percentage unit in RebirthVariables.localVariables, scaled by a server-wide
 * XP multiplier and capped by RebirthUtilities. The genetic is named by the XML "genetic"
 * attribute. The work runs only where the acting entity is local, and the new value is passed to
 * ProcessAttribute.
 */
using System.Xml.Linq;

using UnityEngine.Scripting;

[Preserve]
public class MinEventActionInjectDNA : MinEventActionTargetedBase
{
    private string genetic = string.Empty;

    public string cvarName { get; private set; }

    public override void Execute(MinEventParams _params)
    {
        // A remote copy of the entity skips the increase unless the event is local, so each gain
        // is applied once.
        if (_params.Self.isEntityRemote && !_params.IsLocal)
        {
            return;
        }
        // A local variable with the same name as the cvarName property, built as "$varZalroDex" +
        // genetic + "PercUnit".
        string cvarName = "$varZalroDex" + genetic + "PercUnit";
        // The multiplier setting is a percentage string, so "150" gives 1.5.
        float modifier = float.Parse(RebirthVariables.customGeneticsXPMultiplier) / 100f;
        // The per-genetic constant and the current value are read with the dictionary indexer, so
        // both keys must exist for the genetic.
        float increasePerc = RebirthVariables.localConstants["$varZalroDex" + genetic + "UnitPercIncrease_Cst"];
        float prevUnit = RebirthVariables.localVariables[cvarName];
        increasePerc = RebirthUtilities.GetModifiedIncrease(prevUnit, increasePerc);
        // Example: previous 10, adjusted increase 2 and modifier 1.5 give 10 + 3 = 13, before the
        // cap below may lower it through the ref argument.
        float currUnit = prevUnit + (increasePerc * modifier);
        RebirthUtilities.GetMaxGeneticsProgression(ref currUnit, genetic);
        RebirthVariables.localVariables[cvarName] = currUnit;
        RebirthUtilities.ProcessAttribute(_params.Self, cvarName, false);
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        bool result = base.ParseXmlAttribute(_attribute);
        if (!result)
        {
            string localName = _attribute.Name.LocalName;
            // The local name is matched, so any namespace on the attribute is ignored.
            if (localName == "genetic")
            {
                genetic = _attribute.Value;
                return true;
            }
        }
        return result;
    }
}
