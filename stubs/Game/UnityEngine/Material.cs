// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A material: the values its shader is given, by name.</summary>
	public class Material : Object
	{
		public readonly Dictionary<string, Vector3> vectors = new Dictionary<string, Vector3>();

		public void SetVector(string name, Vector3 value) => vectors[name] = value;
	}
}
