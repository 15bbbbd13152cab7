// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Platform
{
	/// <summary>The platforms the game runs on; MultiPlatform is the one in use.</summary>
	public static class PlatformManager
	{
		public static PlatformServices MultiPlatform = new PlatformServices();
	}

	public class PlatformServices
	{
		public PlatformUser User = new PlatformUser();
	}

	/// <summary>The local user on the platform.</summary>
	public class PlatformUser
	{
		public PlatformUserIdentifierAbs PlatformUserId = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "Local_0" };
	}
}
