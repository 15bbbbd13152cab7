// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

namespace UnityEngine.Scripting
{
	/// <summary>Marks code the engine's stripping must keep.</summary>
	public class PreserveAttribute : Attribute
	{
	}
}
