// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// A buff action with targets. The "target" attribute picks them: self, other (the event's Self
/// or Other), or selfAOE / otherAOE (every living entity within "range" of it). CanExecute
/// gathers them.
/// </summary>
public class MinEventActionTargetedBase : MinEventActionBase
{
	public enum TargetTypes
	{
		self,
		other,
		selfAOE,
		otherAOE
	}

	public TargetTypes targetType;
	public float maxRange;
	public List<EntityAlive> targets = new List<EntityAlive>();

	public override bool CanExecute(MinEventTypes _eventType, MinEventParams _params)
	{
		targets.Clear();
		bool other = targetType == TargetTypes.other || targetType == TargetTypes.otherAOE;
		EntityAlive center = other ? _params.Other : _params.Self;
		if (center == null)
		{
			return false;
		}
		if (targetType == TargetTypes.self || targetType == TargetTypes.other || center.world == null)
		{
			targets.Add(center);
		}
		else
		{
			foreach (Entity entity in center.world.Entities.list)
			{
				if (entity is EntityAlive alive && Vector3.Distance(alive.position, center.position) <= maxRange)
				{
					targets.Add(alive);
				}
			}
		}
		return targets.Count > 0;
	}

	public override bool ParseXmlAttribute(XAttribute _attribute)
	{
		switch (_attribute.Name.LocalName)
		{
			case "target":
				targetType = (TargetTypes)Enum.Parse(typeof(TargetTypes), _attribute.Value, true);
				return true;
			case "range":
				maxRange = StringParsers.ParseFloat(_attribute.Value);
				return true;
		}
		return false;
	}
}
