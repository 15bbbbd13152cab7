// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A light on its object: how bright and how far it shines.</summary>
	public class Light : Component
	{
		public float intensity = 1f;
		public float range = 10f;
		public Color color = Color.white;
		public float shadowStrength;
		public LightShadows shadows;
	}

	public enum LightShadows
	{
		None,
		Soft
	}
}
