// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Platform
{
	/// <summary>The platforms the game runs on; MultiPlatform is the one in use, NativePlatform the one it runs on.</summary>
	public static class PlatformManager
	{
		public static PlatformServices MultiPlatform = new PlatformServices();
		public static PlatformServices NativePlatform = new PlatformServices();
		/// <summary>The local user as the game knows it.</summary>
		public static PlatformUserIdentifierAbs InternalLocalUserIdentifier => MultiPlatform.User.PlatformUserId;
	}

	public class PlatformServices
	{
		public PlatformUser User = new PlatformUser();
		public GameplayNotifier GameplayNotifier;
		/// <summary>Where players can be reported; null on a platform without it.</summary>
		public object PlayerReporting;
	}

	/// <summary>The local user on the platform.</summary>
	public class PlatformUser
	{
		public PlatformUserIdentifierAbs PlatformUserId = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "Local_0" };
	}

	/// <summary>Tells the platform that gameplay started; keeps what it was told.</summary>
	public class GameplayNotifier
	{
		public readonly System.Collections.Generic.List<(bool isOnlineMultiplayer, bool isCrossplay)> Started = new System.Collections.Generic.List<(bool, bool)>();

		public void GameplayStart(bool _isOnlineMultiplayer, bool _isCrossplay) => Started.Add((_isOnlineMultiplayer, _isCrossplay));
	}
}
