/*
 * Plays a particle effect and sound at the event through
 * RebirthUtilities.InstantiateParticleEffect. The particle name, sound and impact position come
 * from XML attributes.
 */
using System.Xml.Linq;

using UnityEngine.Scripting;

public class MinEventActionInstantiateParticleEffectRebirth : MinEventActionTargetedBase
{
    protected string particleName = "";

    protected string soundName = "";

    /// <summary>
    /// Kept as the raw attribute text and handed to InstantiateParticleEffect as is.
    /// </summary>
    protected string impactPosition = "";

    protected string buffName = "";

    public override void Execute(MinEventParams _params)
    {
        // The acting entity and the event position go along with the three parsed strings.
        // buffName is not passed.
        RebirthUtilities.InstantiateParticleEffect(particleName, impactPosition, soundName, _params.Self, _params.Position);
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        // Base attributes are tried first, and only unclaimed ones are matched by local name
        // below.
        bool result = base.ParseXmlAttribute(_attribute);
        if (!result)
        {
            string localName = _attribute.Name.LocalName;
            if (localName == "particleName")
            {
                particleName = _attribute.Value;
                return true;
            }
            if (localName == "soundName")
            {
                soundName = _attribute.Value;
                return true;
            }
            if (localName == "impactPosition")
            {
                impactPosition = _attribute.Value;
                return true;
            }
            if (localName == "buffName")
            {
                buffName = _attribute.Value;
                return true;
            }
        }
        return result;
    }
}
