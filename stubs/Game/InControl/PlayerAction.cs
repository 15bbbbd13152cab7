// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace InControl
{
	/// <summary>One bound input: its value this frame and the last; the host (or a test) feeds a value each frame.</summary>
	public class PlayerAction
	{
		public string Name;
		public float thisValue;
		public float lastValue;

		public PlayerAction(string _name)
		{
			Name = _name;
		}

		public float Value => thisValue;
		public bool IsPressed => thisValue != 0f;
		public bool WasPressed => thisValue != 0f && lastValue == 0f;
		public bool WasReleased => thisValue == 0f && lastValue != 0f;

		/// <summary>A frame of input: the value this frame becomes the last.</summary>
		public void UpdateWithValue(float _value)
		{
			lastValue = thisValue;
			thisValue = _value;
		}

		/// <summary>The action's binding on a controller or on keyboard and mouse: both read the action.</summary>
		public BindingSource GetBindingOfType(bool _isController) => new BindingSource(this);
	}
}
