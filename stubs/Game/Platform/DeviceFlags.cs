// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Platform
{
	public enum DeviceFlag
	{
		StandaloneWindows,
		XBoxSeriesX,
		PS5
	}

	/// <summary>The device the game runs on (the host sets it), and its play group.</summary>
	public static class DeviceFlags
	{
		public static DeviceFlag Current = DeviceFlag.StandaloneWindows;

		public static EPlayGroup ToPlayGroup(this DeviceFlag _flag) => _flag == DeviceFlag.XBoxSeriesX ? EPlayGroup.XBS : _flag == DeviceFlag.PS5 ? EPlayGroup.PS5 : EPlayGroup.Standalone;
	}
}
