// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Plays a model's animations; its parameters are kept by name.</summary>
	public class Animator : Component
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string _name, bool _value) => bools[_name] = _value;

		public bool GetBool(string _name) => bools.TryGetValue(_name, out bool value) && value;
	}
}
