// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The buff classes by name, and the buff clock.</summary>
public static class BuffManager
{
	public static readonly Dictionary<string, BuffClass> Buffs = new Dictionary<string, BuffClass>();

	public static void AddBuff(BuffClass _buffClass) => Buffs[_buffClass.Name] = _buffClass;

	public static BuffClass GetBuff(string _name) => _name != null && Buffs.TryGetValue(_name, out BuffClass buff) ? buff : null;

	/// <summary>Moves a buff's clock on; a buff with a duration finishes when it runs out. Every tick is an update.</summary>
	public static void UpdateBuffTimers(BuffValue _ev, float _deltaTime)
	{
		_ev.DurationInSeconds += _deltaTime;
		if (_ev.BuffDuration > 0f && _ev.DurationInSeconds >= _ev.BuffDuration)
		{
			_ev.Finished = true;
		}
		_ev.Update = true;
	}
}
