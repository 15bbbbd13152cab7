/*
 * A Harmony prefix fully replaces the players-list refresh. It collects every loaded player, then
 * appends offline players from the local player's ACL whose entity is not loaded, and sorts the
 * list relative to the local player. Next it picks out the slice for the current page and fills
 * each row with live stats and party and ally state, or with placeholder dashes for offline
 * players. Rows past the end of the data are blanked. Its one change from the game's own refresh:
 * while a "hidesurprise" quest has an activated rally marker, game stages show as "N/A".
 */
using HarmonyLib;
using Platform;
using System.Collections.Generic;


namespace Harmony.XUiC_PlayersListPatches
{

    [HarmonyPatch(typeof(XUiC_PlayersList))]
    [HarmonyPatch("updatePlayersList")]
    public class updatePlayersListPatch
    {
        public static bool Prefix(XUiC_PlayersList __instance)
        {
            EntityPlayerLocal entityPlayerLocal = __instance.xui.playerUI.entityPlayer;

            // Determine if any of the quests have an activated rally marker
            bool rallyActive = false;
            // rallyActive can only become true in "hidesurprise" mode. The search stops at the
            // first in-progress quest whose rally marker is activated.
            if (RebirthVariables.customInfested == "hidesurprise")
            {
                List<Quest> quests = entityPlayerLocal.QuestJournal.quests;
                for (int i = 0; i < quests.Count; i++)
                {
                    if (quests[i].CurrentState == Quest.QuestState.InProgress && quests[i].RallyMarkerActivated)
                    {
                        rallyActive = true;
                        break;
                    }
                }
            }

            // Loaded players are added first. The count label and the pager's last page are set
            // from this number, before any offline entries are appended.
            List<XUiC_PlayersList.SEntityIdRef> list = new List<XUiC_PlayersList.SEntityIdRef>();
            for (int i = 0; i < GameManager.Instance.World.Players.list.Count; i++)
            {
                EntityPlayer entityPlayer = GameManager.Instance.World.Players.list[i];
                list.Add(new XUiC_PlayersList.SEntityIdRef(entityPlayer.entityId, entityPlayer));
            }
            __instance.numberOfPlayers.Text = list.Count.ToString();
            __instance.playerPager.SetLastPageByElementsAndPageLength(list.Count, __instance.playerList.Rows);
            if (GameManager.Instance.persistentLocalPlayer.ACL != null)
            {
                foreach (PlatformUserIdentifierAbs platformUserIdentifierAbs in GameManager.Instance.persistentLocalPlayer.ACL)
                {
                    PersistentPlayerData playerData = GameManager.Instance.persistentPlayers.GetPlayerData(platformUserIdentifierAbs);
                    // GetEntity returns a Unity object, so the negation is true when no entity is
                    // loaded for that id. ACL players who are online are already in the list and
                    // are skipped here, which avoids duplicates.
                    if (playerData != null && !GameManager.Instance.World.GetEntity(playerData.EntityId))
                    {
                        list.Add(new XUiC_PlayersList.SEntityIdRef(playerData));
                    }
                }
            }
            // PlayersSorter takes the local player, so the order is relative to that player.
            list.Sort(new XUiC_PlayersList.PlayersSorter(entityPlayerLocal));


            // A host reads its own server info. A client reads the info of the server it last
            // joined.
            GameServerInfo lastGameServerInfo = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer ? SingletonMonoBehaviour<ConnectionManager>.Instance.LocalServerInfo : SingletonMonoBehaviour<ConnectionManager>.Instance.LastGameServerInfo;
            bool flag = lastGameServerInfo != null && lastGameServerInfo.AllowsCrossplay;
            // Even when crossplay is off, the flag becomes true if any listed player has a known
            // play group different from this device's. The flag is passed to every row's name
            // display.
            if (!flag)
            {
                EPlayGroup eplayGroup = DeviceFlags.Current.ToPlayGroup();
                for (int j = 0; j < list.Count; j++)
                {
                    EPlayGroup playGroup = list[j].PlayerData.PlayGroup;
                    if (playGroup != EPlayGroup.Unknown && playGroup != eplayGroup)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            int k;
            // k counts visible rows. Once the loop breaks, k is the first row the trailing loop
            // must blank. For example, with 10 rows, 12 entries and page index 1, rows 0 and 1
            // show entries 10 and 11. At k=2, num is 12, which breaks the loop, and rows 2 to 9
            // are cleared.
            for (k = 0; k < __instance.playerList.Rows; k++)
            {
                if (k >= list.Count)
                {
                    break;
                }
                // num is the absolute list index for row k on the current page.
                int num = k + __instance.playerList.Rows * __instance.playerPager.GetPage();
                if (num < list.Count)
                {
                    XUiC_PlayersListEntry xuiC_PlayersListEntry = __instance.playerEntries[k];
                    if (xuiC_PlayersListEntry != null)
                    {
                        EntityPlayer entityPlayer2 = list[num].Ref;
                        // flag2 is true for another player who is in the local player's party.
                        bool flag2 = entityPlayer2 != null && entityPlayer2 != entityPlayerLocal && entityPlayer2.IsInPartyOfLocalPlayer;
                        // flag3 is true for a friend, and also whenever Ref is null, so every
                        // offline ACL entry counts as a friend.
                        bool flag3 = entityPlayer2 == null || (entityPlayer2 != entityPlayerLocal && entityPlayer2.IsFriendOfLocalPlayer);
                        // Offline entries carry a PlayerId and are looked up by it. Loaded players
                        // are looked up by entity id instead.
                        PersistentPlayerData persistentPlayerData = (list[num].PlayerId != null) ? GameManager.Instance.persistentPlayers.GetPlayerData(list[num].PlayerId) : GameManager.Instance.persistentPlayers.GetPlayerDataFromEntityID(entityPlayer2.entityId);
                        if (persistentPlayerData != null)
                        {
                            // The row receives the block state for every EBlockType value from the
                            // player's platform data.
                            foreach (EBlockType eblockType in EnumUtils.Values<EBlockType>())
                            {
                                xuiC_PlayersListEntry.playerBlockStateChanged(persistentPlayerData.PlatformData, eblockType, persistentPlayerData.PlatformData.Blocked[eblockType].State);
                            }
                            if (entityPlayer2 != null)
                            {
                                xuiC_PlayersListEntry.IsOffline = false;
                                xuiC_PlayersListEntry.EntityId = entityPlayer2.entityId;
                                xuiC_PlayersListEntry.PlayerData = persistentPlayerData;
                                xuiC_PlayersListEntry.ViewComponent.IsVisible = true;
                                // The name display gets the crossplay flag computed above and the
                                // stored display name.
                                xuiC_PlayersListEntry.PlayerName.UpdatePlayerData(persistentPlayerData.PlayerData, flag, persistentPlayerData.PlayerName.DisplayName);
                                xuiC_PlayersListEntry.AdminSprite.IsVisible = entityPlayer2.IsAdmin;
                                xuiC_PlayersListEntry.TwitchSprite.IsVisible = (entityPlayer2.TwitchEnabled && entityPlayer2.TwitchActionsEnabled == EntityPlayer.TwitchActionsStates.Enabled);
                                xuiC_PlayersListEntry.TwitchDisabledSprite.IsVisible = (entityPlayer2.TwitchActionsEnabled != EntityPlayer.TwitchActionsStates.Enabled || entityPlayer2.TwitchSafe);
                                // A disabled action state shows the twitch-disabled icon and
                                // tooltip. Otherwise the sprite is visible only because TwitchSafe
                                // is set, and it shows the brick icon with the safe tooltip.
                                xuiC_PlayersListEntry.TwitchDisabledSprite.SpriteName = ((entityPlayer2.TwitchActionsEnabled != EntityPlayer.TwitchActionsStates.Enabled) ? "ui_game_symbol_twitch_action_disabled" : "ui_game_symbol_brick");
                                xuiC_PlayersListEntry.TwitchDisabledSprite.ToolTip = ((entityPlayer2.TwitchActionsEnabled != EntityPlayer.TwitchActionsStates.Enabled) ? XUiC_PlayersList.twitchDisabled : XUiC_PlayersList.twitchSafe);
                                xuiC_PlayersListEntry.ZombieKillsText.Text = entityPlayer2.KilledZombies.ToString();
                                xuiC_PlayersListEntry.PlayerKillsText.Text = entityPlayer2.KilledPlayers.ToString();
                                xuiC_PlayersListEntry.DeathsText.Text = entityPlayer2.Died.ToString();
                                xuiC_PlayersListEntry.LevelText.Text = entityPlayer2.Progression.GetLevel().ToString();
                                xuiC_PlayersListEntry.GamestageText.Text = entityPlayer2.gameStage.ToString();

                                // Hide the game stage if rally active
                                if (rallyActive)
                                {
                                    // This overwrites the game stage that was just written.
                                    xuiC_PlayersListEntry.GamestageText.Text = "N/A";
                                }

                                // Ping shows "--" for the host's own row and for any negative
                                // ping.
                                xuiC_PlayersListEntry.PingText.Text = ((entityPlayer2 == entityPlayerLocal && SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer) ? "--" : ((entityPlayer2.pingToServer < 0) ? "--" : entityPlayer2.pingToServer.ToString()));
                                xuiC_PlayersListEntry.Voice.IsVisible = (entityPlayer2 != entityPlayerLocal);
                                xuiC_PlayersListEntry.Chat.IsVisible = (entityPlayer2 != entityPlayerLocal);
                                xuiC_PlayersListEntry.IsFriend = flag3;
                                // Map display and distance are offered to friends and party
                                // members only; everyone else shows "--".
                                xuiC_PlayersListEntry.ShowOnMapEnabled = (flag3 || flag2);
                                if (flag3 || flag2)
                                {
                                    float magnitude = (entityPlayer2.GetPosition() - entityPlayerLocal.GetPosition()).magnitude;
                                    xuiC_PlayersListEntry.DistanceToFriend.Text = ValueDisplayFormatters.Distance(magnitude);
                                }
                                else
                                {
                                    xuiC_PlayersListEntry.DistanceToFriend.Text = "--";
                                }
                                xuiC_PlayersListEntry.buttonReportPlayer.IsVisible = (PlatformManager.MultiPlatform.PlayerReporting != null && entityPlayer2 != entityPlayerLocal);
                                // The checks run in order: self is Unknown, then friend, then an
                                // invite received from them, then an invite sent to them, and
                                // otherwise NotFriend.
                                xuiC_PlayersListEntry.AllyStatus = ((entityPlayer2 == entityPlayerLocal) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.Unknown : (flag3 ? XUiC_PlayersListEntry.EnumAllyInviteStatus.MyFriend : (__instance.invitesReceivedList.Contains(persistentPlayerData.PrimaryId) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.InvitedMe : (__instance.invitesSentList.Contains(persistentPlayerData.PrimaryId) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.IInvited : XUiC_PlayersListEntry.EnumAllyInviteStatus.NotFriend))));
                                // For the local player's own row, being in their own partyInvites
                                // wins over party membership and shows IWasInvited.
                                if (entityPlayer2 == entityPlayerLocal)
                                {
                                    if (!entityPlayerLocal.partyInvites.Contains(entityPlayer2))
                                    {
                                        if (!entityPlayerLocal.IsInParty())
                                        {
                                            xuiC_PlayersListEntry.PartyStatus= XUiC_PlayersListEntry.EnumPartyStatus.IsNotInParty;
                                        }
                                        else
                                        {
                                            xuiC_PlayersListEntry.PartyStatus = ((entityPlayerLocal.Party.Leader == entityPlayerLocal) ? XUiC_PlayersListEntry.EnumPartyStatus.IsLeader : XUiC_PlayersListEntry.EnumPartyStatus.IsMember);
                                        }
                                    }
                                    else
                                    {
                                        xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.IWasInvited;
                                    }
                                }
                                else if (entityPlayerLocal.IsInParty())
                                {
                                    // flag4 records whether the local player leads the party,
                                    // which decides between invite and kick options below.
                                    bool flag4 = entityPlayerLocal.IsPartyLead();
                                    // If the other player is outside the local party and sits in a
                                    // full party, TargetPartyFull is shown. Otherwise a leader
                                    // sees CanInvite and a member sees NotInvitedMe.
                                    if (!entityPlayerLocal.Party.MemberList.Contains(entityPlayer2))
                                    {
                                        if (entityPlayer2.IsInParty() && entityPlayer2.Party.IsFull())
                                        {
                                            xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.TargetPartyFull;
                                        }
                                        else
                                        {
                                            xuiC_PlayersListEntry.PartyStatus = (flag4 ? XUiC_PlayersListEntry.EnumPartyStatus.CanInvite : XUiC_PlayersListEntry.EnumPartyStatus.NotInvitedMe);
                                        }
                                    }
                                    else if (flag4)
                                    {
                                        // A leader may kick any other member of their own party.
                                        xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.CanKick;
                                    }
                                    else
                                    {
                                        // A non-leader sees TargetIsLeader on the leader's row and
                                        // CantKick on the other members' rows.
                                        xuiC_PlayersListEntry.PartyStatus = (entityPlayer2.IsPartyLead() ? XUiC_PlayersListEntry.EnumPartyStatus.TargetIsLeader : XUiC_PlayersListEntry.EnumPartyStatus.CantKick);
                                    }
                                }
                                else if (entityPlayerLocal.partyInvites.Contains(entityPlayer2))
                                {
                                    // The local player is in no party and holds an invite from
                                    // this player.
                                    if (entityPlayer2.IsInParty() && entityPlayer2.Party.IsFull())
                                    {
                                        xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.CanInvite;
                                        // An invite from a full party is discarded during the
                                        // refresh and the row falls back to CanInvite, so this
                                        // refresh changes the player's invite state.
                                        entityPlayerLocal.partyInvites.Remove(entityPlayer2);
                                    }
                                    else
                                    {
                                        xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.IWasInvited;
                                    }
                                }
                                else
                                {
                                    // Neither player is tied by party or invite, so an invite is
                                    // offered.
                                    xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.CanInvite;
                                }
                            }
                            else
                            {
                                // Offline rows use entity id -1 and dashes for every stat.
                                xuiC_PlayersListEntry.IsOffline = true;
                                xuiC_PlayersListEntry.EntityId = -1;
                                xuiC_PlayersListEntry.PlayerData = persistentPlayerData;
                                // The name falls back to the ACL id's combined string when no
                                // display name is stored.
                                xuiC_PlayersListEntry.PlayerName.UpdatePlayerData(persistentPlayerData.PlayerData, flag, persistentPlayerData.PlayerName.DisplayName ?? list[num].PlayerId.CombinedString);
                                xuiC_PlayersListEntry.AdminSprite.IsVisible = false;
                                xuiC_PlayersListEntry.TwitchSprite.IsVisible = false;
                                xuiC_PlayersListEntry.TwitchDisabledSprite.IsVisible = false;
                                xuiC_PlayersListEntry.DistanceToFriend.IsVisible = true;
                                xuiC_PlayersListEntry.DistanceToFriend.Text = "--";
                                xuiC_PlayersListEntry.ZombieKillsText.Text = "--";
                                xuiC_PlayersListEntry.PlayerKillsText.Text = "--";
                                xuiC_PlayersListEntry.DeathsText.Text = "--";
                                xuiC_PlayersListEntry.LevelText.Text = "--";
                                xuiC_PlayersListEntry.GamestageText.Text = "--";
                                xuiC_PlayersListEntry.PingText.Text = "--";
                                xuiC_PlayersListEntry.Voice.IsVisible = false;
                                xuiC_PlayersListEntry.Chat.IsVisible = false;
                                xuiC_PlayersListEntry.IsOffline = true;
                                // Ref is null here, so flag3 is true and, with a loaded local
                                // player, this always resolves to MyFriend.
                                xuiC_PlayersListEntry.AllyStatus = ((entityPlayer2 == entityPlayerLocal) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.Unknown : (flag3 ? XUiC_PlayersListEntry.EnumAllyInviteStatus.MyFriend : (__instance.invitesReceivedList.Contains(persistentPlayerData.PrimaryId) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.InvitedMe : (__instance.invitesSentList.Contains(persistentPlayerData.PrimaryId) ? XUiC_PlayersListEntry.EnumAllyInviteStatus.IInvited : XUiC_PlayersListEntry.EnumAllyInviteStatus.NotFriend))));
                                xuiC_PlayersListEntry.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.GetInParty;
                                xuiC_PlayersListEntry.labelPartyIcon.IsVisible = true;
                                xuiC_PlayersListEntry.buttonReportPlayer.IsVisible = true;
                                xuiC_PlayersListEntry.buttonShowOnMap.IsVisible = false;
                                xuiC_PlayersListEntry.labelShowOnMap.IsVisible = true;
                                
                            }
                            // Bindings are refreshed only after every field on the row is set.
                            xuiC_PlayersListEntry.RefreshBindings(false);
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            // The rest of the page is cleared so rows left over from a longer list or another page
            // do not keep stale data.
            while (k < __instance.playerList.Rows)
            {
                XUiC_PlayersListEntry xuiC_PlayersListEntry2 = __instance.playerEntries[k];
                if (xuiC_PlayersListEntry2 != null)
                {
                    xuiC_PlayersListEntry2.EntityId = -1;
                    xuiC_PlayersListEntry2.PlayerData = null;
                    xuiC_PlayersListEntry2.PlayerName.ClearPlayerData();
                    xuiC_PlayersListEntry2.AdminSprite.IsVisible = false;
                    xuiC_PlayersListEntry2.TwitchSprite.IsVisible = false;
                    xuiC_PlayersListEntry2.TwitchDisabledSprite.IsVisible = false;
                    xuiC_PlayersListEntry2.ZombieKillsText.Text = string.Empty;
                    xuiC_PlayersListEntry2.PlayerKillsText.Text = string.Empty;
                    xuiC_PlayersListEntry2.DeathsText.Text = string.Empty;
                    xuiC_PlayersListEntry2.LevelText.Text = string.Empty;
                    xuiC_PlayersListEntry2.GamestageText.Text = string.Empty;
                    xuiC_PlayersListEntry2.PingText.Text = string.Empty;
                    xuiC_PlayersListEntry2.Voice.IsVisible = false;
                    xuiC_PlayersListEntry2.Chat.IsVisible = false;
                    xuiC_PlayersListEntry2.ShowOnMapEnabled = false;
                    xuiC_PlayersListEntry2.DistanceToFriend.IsVisible = false;
                    xuiC_PlayersListEntry2.AllyStatus = XUiC_PlayersListEntry.EnumAllyInviteStatus.Empty;
                    xuiC_PlayersListEntry2.PartyStatus = XUiC_PlayersListEntry.EnumPartyStatus.GetInParty;
                    xuiC_PlayersListEntry2.buttonReportPlayer.IsVisible = false;
                    xuiC_PlayersListEntry2.labelAllyIcon.IsVisible = false;
                    xuiC_PlayersListEntry2.labelPartyIcon.IsVisible = false;
                    xuiC_PlayersListEntry2.labelShowOnMap.IsVisible = false;
                }
                k++;
            }
            // Returning false skips the original updatePlayersList.
            return false;
        }
    }
}
