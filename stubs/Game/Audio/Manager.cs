// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace Audio
{
	/// <summary>The game's sounds: the stand-in plays none and keeps the names it was asked to play.</summary>
	public static class Manager
	{
		public static readonly List<string> Played = new List<string>();
		public static GameRandom random = new GameRandom(1);

		public static void PlayInsidePlayerHead(string _soundGroupName, int _entityId = -1, float _delay = 0f, bool _isLooping = false, bool _isUnique = false)
		{
			Played.Add(_soundGroupName);
		}

		public static void BroadcastPlay(UnityEngine.Vector3 _position, string _soundGroupName, float _delay = 0f)
		{
			Played.Add(_soundGroupName);
		}

		public static void BroadcastPlay(string _soundGroupName)
		{
			Played.Add(_soundGroupName);
		}

		public static void BroadcastPlayByLocalPlayer(UnityEngine.Vector3 _position, string _soundGroupName)
		{
			Played.Add(_soundGroupName);
		}

		public static void BroadcastPlay(Entity _entity, string _soundGroupName) => Played.Add(_soundGroupName);
	}
}
