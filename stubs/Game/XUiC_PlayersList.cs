// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

/// <summary>The players window: a page of rows of the players in the game and the allies offline.</summary>
public class XUiC_PlayersList : XUiController
{
	/// <summary>A row's player: online (its entity) or offline (its stored data).</summary>
	public struct SEntityIdRef
	{
		public EntityPlayer Ref;
		public PlatformUserIdentifierAbs PlayerId;
		public PersistentPlayerData PlayerData;

		public SEntityIdRef(int _entityId, EntityPlayer _ref)
		{
			Ref = _ref;
			PlayerId = null;
			PlayerData = GameManager.Instance.persistentPlayers.GetPlayerDataFromEntityID(_entityId);
		}

		public SEntityIdRef(PersistentPlayerData _playerData)
		{
			Ref = null;
			PlayerId = _playerData.PrimaryId;
			PlayerData = _playerData;
		}
	}

	/// <summary>The local player first, then the players online, then the offline ones.</summary>
	public class PlayersSorter : IComparer<SEntityIdRef>
	{
		readonly EntityPlayerLocal localPlayer;

		public PlayersSorter(EntityPlayerLocal _localPlayer)
		{
			localPlayer = _localPlayer;
		}

		int Rank(SEntityIdRef _row) => _row.Ref == localPlayer ? 0 : _row.Ref != null ? 1 : 2;

		public int Compare(SEntityIdRef _a, SEntityIdRef _b) => Rank(_a).CompareTo(Rank(_b));
	}

	public static string twitchDisabled = "Twitch actions disabled";
	public static string twitchSafe = "Twitch safe";

	public XUiV_Label numberOfPlayers = new XUiV_Label();
	public XUiC_Paging playerPager = new XUiC_Paging();
	public XUiV_Grid playerList = new XUiV_Grid { Rows = 8 };
	public XUiC_PlayersListEntry[] playerEntries = Enumerable.Range(0, 8).Select(_ => new XUiC_PlayersListEntry()).ToArray();
	public List<PlatformUserIdentifierAbs> invitesReceivedList = new List<PlatformUserIdentifierAbs>();
	public List<PlatformUserIdentifierAbs> invitesSentList = new List<PlatformUserIdentifierAbs>();

	/// <summary>Shows the players in the world, a row each.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void updatePlayersList()
	{
		List<EntityPlayer> players = GameManager.Instance.World.Players.list;
		numberOfPlayers.Text = players.Count.ToString();
		for (int i = 0; i < playerEntries.Length; i++)
		{
			playerEntries[i].EntityId = i < players.Count ? players[i].entityId : -1;
		}
	}
}
