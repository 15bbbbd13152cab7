/*
 * Adds buffs to targets when the holder's attacks form a combo. The combo is a secondary attack
 * right after a primary, or a run of secondary attacks reaching four. Two cvars on the attacker
 * carry state between runs: the last attack index and a secondary-attack counter. Once a combo is
 * seen, buffNames and buffWeights pick the buffs, optionally with a duration read from XML or from
 * a cvar.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using UnityEngine.Scripting;

[Preserve]
public class MinEventActionCheckAttackTrigger : MinEventActionBuffModifierBase
{
    [PublicizedFrom(EAccessModifier.Protected)]
    public string refCvarName = string.Empty;

    [PublicizedFrom(EAccessModifier.Protected)]
    public float duration;

    [PublicizedFrom(EAccessModifier.Protected)]
    public bool durationAltered;

    [PublicizedFrom(EAccessModifier.Protected)]
    public bool cvarRef;

    public override void Execute(MinEventParams _params)
    {
        // Clients are invoked when the acting entity is local to this process or the event says it
        // is local.
        bool invokeClient = !_params.Self.isEntityRemote || _params.IsLocal;
        // The buff's instigator is credited when known; otherwise the acting entity itself.
        int num = -1;
        if (_params.Buff != null)
        {
            num = _params.Buff.InstigatorId;
        }
        if (num == -1)
        {
            num = _params.Self.entityId;
        }
        for (int i = 0; i < base.targets.Count; i++)
        {
            // The index from the previous run is read before this run overwrites it, so the combo
            // test compares the old attack with the current one.
            float customVar = _params.Self.Buffs.GetCustomVar("$attackIndex_FR");
            // 0 means neither attack action is running on the held item right now.
            float num3 = 0;
            float customVar3= _params.Self.Buffs.GetCustomVar("$numSecondary_FR");

            // A running primary action sets the index to 1 and resets the secondary counter in the
            // cvar.
            if ((_params.Self.inventory.holdingItemItemValue.ItemClass.Actions[0] != null) && (_params.Self.inventory.holdingItemItemValue.ItemClass.Actions[0].IsActionRunning(_params.Self.inventory.GetItemActionDataInSlot(_params.Self.inventory.holdingItemIdx, 0))))
            {
                _params.Self.Buffs.SetCustomVar("$attackIndex_FR", 1f);
                _params.Self.Buffs.SetCustomVar("$numSecondary_FR", 0f);
                num3 = 1f;
            }
            else if ((_params.Self.inventory.holdingItemItemValue.ItemClass.Actions[1] != null) && (_params.Self.inventory.holdingItemItemValue.ItemClass.Actions[1].IsActionRunning(_params.Self.inventory.GetItemActionDataInSlot(_params.Self.inventory.holdingItemIdx, 1))))
            {
                // A running secondary action sets the index to 2 and adds one to the counter, so
                // four secondary hits in a row bring it to 4.
                _params.Self.Buffs.SetCustomVar("$attackIndex_FR", 2f);
                customVar3 += 1;
                _params.Self.Buffs.SetCustomVar("$numSecondary_FR", customVar3);
                num3 = 2f;
            }
            bool reset = false;
            // Example: the last index was 1 and a secondary is running now, so the buffs fire. The
            // counter reaching 4 also fires them, whatever the previous attack was.
            if ((customVar == 1f && num3 == 2f) || customVar3 >= 4f)
            {
                reset = true;
            }
            if (!reset || !RebirthUtilities.CanAttackExecute(base.targets[i]))
            {
                continue;
            }

            string[] array = buffNames;
            // With one buff only, the weights add up against a single roll. With weights 0.2, 0.5,
            // 0.3 and a roll of 0.6, the running sum reaches 0.7 at the second entry, which is
            // picked. A roll above the total keeps the full buffNames list.
            if (buffOneOnly && buffWeights != null)
            {
                float num5 = base.targets[i].rand.RandomFloat;
                float num6 = 0f;
                for (int j = 0; j < buffWeights.Length; j++)
                {
                    num6 += buffWeights[j];
                    if ((double)num6 >= (double)num5)
                    {
                        array = new string[1]
                        {
                            buffNames[j]
                        };
                        break;
                    }
                }
            }
            else if (buffWeights != null)
            {
                List<string> list = new List<string>();
                for (int k = 0; k < buffWeights.Length; k++)
                {
                    float num8 = base.targets[i].rand.RandomFloat;
                    if ((double)buffWeights[k] >= (double)num8)
                    {
                        list.Add(buffNames[k]);
                    }
                }
                array = list.ToArray();
            }
            for (int l = 0; l < array.Length; l++)
            {
                string text = array[l];
                // Names that BuffManager does not know are skipped.
                if (BuffManager.GetBuff(text) != null)
                {
                    // A cvar-based duration reads the target's cvar, or falls back to the buff's
                    // InitialDurationMax. The shared duration field is overwritten on every pass.
                    if (durationAltered && cvarRef)
                    {
                        if (base.targets[i].Buffs.HasCustomVar(refCvarName))
                        {
                            duration = base.targets[i].Buffs.GetCustomVar(refCvarName);
                        }
                        else
                        {
                            duration = BuffManager.GetBuff(text).InitialDurationMax;
                        }
                    }
                    if (durationAltered)
                    {
                        base.targets[i].Buffs.AddBuff(text, num, invokeClient, false, duration);
                        continue;
                    }
                    base.targets[i].Buffs.AddBuff(text, num, invokeClient);
                }
            }
        }
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        if (base.ParseXmlAttribute(_attribute))
        {
            return true;
        }
        // A value starting with "@" names a cvar to read at execute time, such as "@myDuration".
        // Any other value is parsed as a fixed number of seconds.
        if (_attribute.Name.LocalName == "duration")
        {
            if (_attribute.Value.StartsWith("@"))
            {
                cvarRef = true;
                refCvarName = _attribute.Value.Substring(1);
            }
            else
            {
                duration = StringParsers.ParseFloat(_attribute.Value);
            }
            durationAltered = true;
            return true;
        }
        return false;
    }
}
