// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using Platform;

/// <summary>One row of the players list: the player's name, stats, and their ally and party standing.</summary>
public class XUiC_PlayersListEntry : XUiController
{
	public enum EnumAllyInviteStatus
	{
		Empty,
		Unknown,
		NotFriend,
		MyFriend,
		InvitedMe,
		IInvited
	}

	public enum EnumPartyStatus
	{
		GetInParty,
		IsNotInParty,
		IsLeader,
		IsMember,
		IWasInvited,
		TargetPartyFull,
		CanInvite,
		NotInvitedMe,
		CanKick,
		CantKick,
		TargetIsLeader
	}

	public int EntityId = -1;
	public bool IsOffline;
	public bool IsFriend;
	public bool ShowOnMapEnabled;
	public PersistentPlayerData PlayerData;
	public EnumAllyInviteStatus AllyStatus;
	public EnumPartyStatus PartyStatus;
	public readonly Dictionary<EBlockType, EUserBlockState> blockStates = new Dictionary<EBlockType, EUserBlockState>();

	public XUiC_PlayerName PlayerName = new XUiC_PlayerName();
	public XUiV_Sprite AdminSprite = new XUiV_Sprite();
	public XUiV_Sprite TwitchSprite = new XUiV_Sprite();
	public XUiV_Sprite TwitchDisabledSprite = new XUiV_Sprite();
	public XUiV_Label ZombieKillsText = new XUiV_Label();
	public XUiV_Label PlayerKillsText = new XUiV_Label();
	public XUiV_Label DeathsText = new XUiV_Label();
	public XUiV_Label LevelText = new XUiV_Label();
	public XUiV_Label GamestageText = new XUiV_Label();
	public XUiV_Label PingText = new XUiV_Label();
	public XUiV_Label DistanceToFriend = new XUiV_Label();
	public XUiView Voice = new XUiView();
	public XUiView Chat = new XUiView();
	public XUiV_Button buttonReportPlayer = new XUiV_Button();
	public XUiV_Button buttonShowOnMap = new XUiV_Button();
	public XUiV_Label labelAllyIcon = new XUiV_Label();
	public XUiV_Label labelPartyIcon = new XUiV_Label();
	public XUiV_Label labelShowOnMap = new XUiV_Label();

	public XUiC_PlayersListEntry()
	{
		viewComponent = new XUiView { Controller = this };
	}

	public void playerBlockStateChanged(PlatformUserData _ppd, EBlockType _blockType, EUserBlockState _blockState) => blockStates[_blockType] = _blockState;
}
