// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace InControl
{
	public enum InputDeviceClass
	{
		Keyboard,
		Controller
	}

	public class InputDevice
	{
		public InputDeviceClass DeviceClass = InputDeviceClass.Keyboard;
	}
}
