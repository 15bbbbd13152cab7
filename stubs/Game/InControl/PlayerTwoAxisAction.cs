// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

namespace InControl
{
	/// <summary>A stick or a set of four keys: its x and y this frame.</summary>
	public class PlayerTwoAxisAction
	{
		public float X;
		public float Y;
		public BindingSourceType LastInputType = BindingSourceType.KeyBindingSource;

		public Vector2 Vector => new Vector2(X, Y);
	}
}
