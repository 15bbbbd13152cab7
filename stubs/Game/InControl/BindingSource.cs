// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace InControl
{
	public enum BindingSourceType
	{
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource
	}

	/// <summary>A key, button or axis bound to an action.</summary>
	public class BindingSource
	{
		readonly PlayerAction action;

		public BindingSource(PlayerAction _action)
		{
			action = _action;
		}

		/// <summary>Whether the bound input is down.</summary>
		public bool GetState(InputDevice _device) => action.IsPressed;
	}
}
