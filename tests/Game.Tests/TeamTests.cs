/*
 * The tests open the team screen through OpenTeams. Most then found a team with CreateSquad, which
 * makes the player its sole member and leader. From there they join, apply, chat, manage members
 * and change settings, checking lists through Texts, which reads every match in list order, and
 * tips through SmallTip.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Teams (job 45) from the main screen's Team button, with the shipped scenario's teams
    /// (Dawn Riders free to join, Night Owls by application) and Dara's application to a new team.</summary>
    public class TeamTests
    {
        /// <summary>
        /// Waits for the first team's name, so callers can read the list and the preselected team
        /// at once.
        /// </summary>
        static void OpenTeams(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainUI/Root/Entries/Team");
            game.Until("NoTeam/TeamList/Viewport/Content/TeamItem(Clone)/Name#1");
        }

        /// <summary>
        /// The name is typed and then the 100-diamond confirmation is accepted. The helper returns
        /// only once the team info shows Aria Squad and the first member row exists.
        /// </summary>
        static void CreateSquad(GameSession game)
        {
            game.Click("TeamUI/Root/Tabs/Create");
            game.Until("Create/Input");
            game.Type("Create/Input", "Aria Squad");
            game.Click("Create/CreateBtn");
            game.Until("TooltipUI/Root/OkCancelTip");
            Assert.Equal("创建战队需要100钻石，确定创建吗？", game.Text("OkCancelTip/Bg/Text"));
            game.Click("OkCancelTip/OkBtn");
            game.UntilText("Main/TeamInfo/Name", "Aria Squad");
            game.Until("Team/MemberList/Viewport/Content/MemberItem(Clone)/Name#1");
        }

        [Fact]
        public void JoiningAFreeTeamShowsItsMembersTheTeamChannelAndLeavingEndsIt()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                Assert.Equal(new[] { "Dawn Riders", "Night Owls" }, game.Texts("TeamItem(Clone)/Name"));
                // With no team joined, the first listed team is already shown in the info panel.
                Assert.Equal("Dawn Riders", game.Text("Main/TeamInfo/Name"));
                game.Click("NoTeam/JoinBtn");
                game.Until("Team/MemberList/Viewport/Content/MemberItem(Clone)/Name#1");
                Assert.Equal("加入战队成功", game.Text("SmallTip/Bg/Text"));
                // Members are listed with the leader first, and the jobs follow the same order.
                Assert.Equal(new[] { "Bryn", "Aria", "Cato" }, game.Texts("MemberItem(Clone)/Name"));
                Assert.Equal(new[] { "队长", "士兵", "士兵" }, game.Texts("MemberItem(Clone)/Job"));

                game.Click("Team/ChatBtn");
                game.Until("ChatUI/Root/Channel/Team");
                game.Type("Chat/Input", "Team up tonight");
                game.Click("Chat/SendBtn");
                game.UntilText("ChatMyselfItem/Content", "Team up tonight");
                game.Click("ChatUI/Root/CloseBtn");
                // Back on the team page, the last team line is shown as name:text.
                Assert.Equal("Aria:Team up tonight", game.Text("Team/ChatContent"));
                // a world chat line leaves the team's last line shown
                game.Server("push {\"type\": \"MSG_RES_CHAT_DATA\", \"class\": \"msg_ChatData\", \"body\": {\"player_id\": 1901, \"player_name\": \"Bryn\", \"_type\": 1, \"_centent\": \"Anyone up for a match?\", \"chat_time\": 1700000200, \"head_frame\": 10001, \"head_icon\": 10001}}");
                // The one-second wait gives the pushed world message time to be handled before the
                // line is read again.
                game.Wait(1);
                Assert.Equal("Aria:Team up tonight", game.Text("Team/ChatContent"));

                game.Click("Team/LeaveBtn");
                game.Until("TooltipUI/Root/OkCancelTip");
                Assert.Equal("确定退出战队吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.Until("NoTeam/JoinBtn");
                // After leaving, the no-team view returns and the team's Leave button is gone.
                Assert.False(game.Has("Team/LeaveBtn"));
            });
        }

        [Fact]
        public void ApplyingToAnApprovalTeamWaitsAndAnUnknownNameShowsItIsNotThere()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                // The partial name Owls is enough to find Night Owls.
                game.Type("NoTeam/SearchInput", "Owls");
                game.Click("NoTeam/SearchBtn");
                game.UntilText("Main/TeamInfo/Name", "Night Owls");
                game.Click("NoTeam/AskBtn");
                game.UntilText("SmallTip/Bg/Text", "已申请，请等待批准");
                game.Type("NoTeam/SearchInput", "Nobody");
                game.Click("NoTeam/SearchBtn");
                game.UntilText("SmallTip/Bg/Text", "战队不存在");
                // A search for an unknown team shows the tip and also the NoTeam Tips node.
                Assert.True(game.Has("NoTeam/Tips"));
            });
        }

        [Fact]
        public void ATakenOrBannedNameIsRefusedAndANewTeamsLeaderRefusesAnApplicantAndDisbands()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                game.Click("TeamUI/Root/Tabs/Create");
                game.Until("Create/Input");
                Assert.Equal("100", game.Text("Create/Cost/Text"));
                // An empty name is refused before any confirmation, so the tip can be read at
                // once.
                game.Click("Create/CreateBtn");
                Assert.Equal("请输入战队名", game.Text("SmallTip/Bg/Text"));
                game.Type("Create/Input", "damn squad");
                game.Click("Create/CreateBtn");
                Assert.Equal("名字含有非法字符", game.Text("SmallTip/Bg/Text"));
                // A name already in use passes the local checks, so the confirmation appears and
                // the refusal comes back from the server.
                game.Type("Create/Input", "Dawn Riders");
                game.Click("Create/CreateBtn");
                game.Click("OkCancelTip/OkBtn");
                // The server's MSG_TEAM_ERROR_CODE 1: the name is taken.
                game.UntilText("SmallTip/Bg/Text", "名字已被使用");

                CreateSquad(game);
                Assert.Equal(new[] { "Aria" }, game.Texts("MemberItem(Clone)/Name"));
                // The new team counts 1 of 20 places.
                Assert.Equal("1/20", game.Text("Main/TeamInfo/Count"));
                game.Click("Team/Check/ApplyBtn");
                game.Until("ReqItem(Clone)/RefuseBtn");
                game.Click("ReqItem(Clone)/RefuseBtn");
                game.Until("OpenedRoot/TeamReqUI/Root/Tip");
                game.Click("TeamReqUI/Root/CloseBtn");
                // Refusing the applicant leaves the member list unchanged.
                Assert.Equal(new[] { "Aria" }, game.Texts("MemberItem(Clone)/Name"));
                // With only the leader left, the team can be disbanded and the view returns to
                // NoTeam.
                game.Click("Team/DisbandBtn");
                game.Click("OkCancelTip/OkBtn");
                game.Until("NoTeam/JoinBtn");
            });
        }

        [Fact]
        public void TheLeaderAcceptsAnApplicantThenKicksThemOrHandsOverTheLead()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                CreateSquad(game);
                game.Click("Team/Check/ApplyBtn");
                game.Until("ReqItem(Clone)/Name");
                Assert.Equal("Dara", game.Text("ReqItem(Clone)/Name"));
                game.Click("ReqItem(Clone)/AgreeBtn");
                game.Until("OpenedRoot/TeamReqUI/Root/Tip");
                game.Click("TeamReqUI/Root/CloseBtn");
                game.Until("MemberItem(Clone)/Name#2");
                Assert.Equal(new[] { "Aria", "Dara" }, game.Texts("MemberItem(Clone)/Name"));
                // Disbanding needs the team empty.
                game.Click("Team/DisbandBtn");
                game.Click("OkCancelTip/OkBtn");
                // The refusal tip is read straight after OK, with no wait.
                Assert.Equal("战队还有其他成员，不能解散", game.Text("SmallTip/Bg/Text"));

                // Clicking the second member opens their info with the leader's buttons on it.
                game.Click("MemberItem(Clone)#2");
                game.Until("FriendInfoUI/Root/Btns/LeaderBtn");
                game.Click("FriendInfoUI/Root/Btns/LeaderBtn");
                Assert.Equal("确定将队长转让给Dara吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                // Once the lead is handed over, Dara is shown as leader. Aria gets a Leave button
                // and loses the application button.
                game.UntilText("Main/TeamInfo/Leader", "Dara");
                game.Until("Team/LeaveBtn");
                Assert.False(game.Has("Team/Check/ApplyBtn"));
            });
        }

        [Fact]
        public void KickingAMemberLeavesTheLeaderAlone()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                CreateSquad(game);
                game.Click("Team/Check/ApplyBtn");
                game.Until("ReqItem(Clone)/AgreeBtn");
                game.Click("ReqItem(Clone)/AgreeBtn");
                game.Until("OpenedRoot/TeamReqUI/Root/Tip");
                game.Click("TeamReqUI/Root/CloseBtn");
                game.Until("MemberItem(Clone)#2");
                game.Click("MemberItem(Clone)#2");
                game.Until("FriendInfoUI/Root/Btns/KickBtn");
                game.Click("FriendInfoUI/Root/Btns/KickBtn");
                Assert.Equal("确定将Dara踢出战队吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                // The kick is confirmed by the count returning to 1/20, leaving Aria as the only
                // member.
                game.UntilText("Main/TeamInfo/Count", "1/20");
                Assert.Equal(new[] { "Aria" }, game.Texts("MemberItem(Clone)/Name"));
            });
        }

        [Fact]
        public void TheLeaderRenamesChangesTheLogoInvitesAFriendAndReadsTheRecords()
        {
            GameSession.Play(game =>
            {
                OpenTeams(game);
                CreateSquad(game);
                game.Click("Team/Check/InviteBtn");
                game.Until("InviteItem(Clone)/Name");
                Assert.Equal("Bryn", game.Text("InviteItem(Clone)/Name"));
                game.Click("InviteItem(Clone)/InviteBtn");
                game.UntilText("SmallTip/Bg/Text", "邀请已发送");
                game.Click("TeamInviteUI/Root/CloseBtn");

                game.Click("Team/RecordBtn");
                game.Until("TeamDynamicUI/Root/List/Viewport/Content/DynamicItem1/Content#1");
                // The records are listed in this order: Dara's joining first, then the earlier
                // handover from Bryn to Aria.
                Assert.Equal(new[] { "Dara加入了战队", "Bryn将队长转让给了Aria" }, game.Texts("DynamicItem1/Content"));
                game.Click("TeamDynamicUI/Root/CloseBtn");

                game.Click("TeamUI/Root/Tabs/Set");
                game.Until("Set/RenameBtn");
                game.Click("Set/RenameBtn");
                game.Until("RechristenUI/Root/Change/Input");
                // Renaming costs 50, and the new name shows on the Set page.
                Assert.Equal("50", game.Text("RechristenUI/Root/Change/Cost/Text"));
                game.Type("RechristenUI/Root/Change/Input", "Aria Legends");
                game.Click("RechristenUI/Root/Change/ConfirmBtn");
                game.UntilText("Set/Name", "Aria Legends");

                game.Click("Set/LogoBtn");
                game.Until("TeamLogoUI/Root/List/Viewport/Content/FlagItem(Clone)#1");
                // Picking the second flag and closing the logo list changes nothing until SaveBtn
                // is pressed. After saving, the renamed team keeps its name.
                game.Click("FlagItem(Clone)#2");
                game.Click("TeamLogoUI/Root/CloseBtn");
                game.Click("Set/SaveBtn");
                game.UntilText("SmallTip/Bg/Text", "修改成功");
                Assert.Equal("Aria Legends", game.Text("Set/Name"));
            });
        }
    }
}
