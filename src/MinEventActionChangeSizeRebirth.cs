/*
 * Sets each target's scale to its entity class's base size times a factor read from the XML
 * "value" attribute, or 1.4 if that attribute is absent.
 */
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Scripting;

public class MinEventActionChangeSizeRebirth : MinEventActionRemoveBuff
{
    private float flSize = 1.4f;

    public override void Execute(MinEventParams _params)
    {
        for (int i = 0; i < targets.Count; i++)
        {
            EntityAlive entityAlive = targets[i];
            if (!(entityAlive == null))
            {
                // Scaling starts from the class's SizeScale, not the current scale, so running
                // again does not compound. With SizeScale 1 and factor 1.4 the result is 1.4 every
                // time.
                EntityClass entityClass = EntityClass.list[entityAlive.entityClass];
                entityAlive.SetScale(entityClass.SizeScale * flSize);
            }
        }
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        bool result = base.ParseXmlAttribute(_attribute);
        if (!result)
        {
            if (_attribute.Name == "value")
            {
                flSize = float.Parse(_attribute.Value);
                return true;
            }
        }
        return result;
    }
}
