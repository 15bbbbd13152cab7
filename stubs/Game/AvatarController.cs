// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Drives an entity's animations: keeps the animator parameters set and the events triggered.</summary>
public class AvatarController
{
	public readonly Dictionary<string, int> ints = new Dictionary<string, int>();
	public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
	public readonly List<string> triggered = new List<string>();
	/// <summary>True while the stun animation plays.</summary>
	public bool stunRunning;
	/// <summary>Whether an animation moves the entity itself now, or holds it still.</summary>
	public bool rootMotionForced;
	public bool animationWithMotionRunning;
	public bool locomotionPreempted;

	public bool IsRootMotionForced() => rootMotionForced;

	public bool IsAnimationWithMotionRunning() => animationWithMotionRunning;

	public bool IsLocomotionPreempted() => locomotionPreempted;

	public void UpdateInt(string _property, int _value, bool _netsync = true) => ints[_property] = _value;

	public void UpdateBool(string _property, bool _value, bool _netsync = true) => bools[_property] = _value;

	public void TriggerEvent(string _property) => triggered.Add(_property);

	public bool IsAnimationStunRunning() => stunRunning;
}
