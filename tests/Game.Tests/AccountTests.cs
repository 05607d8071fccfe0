/*
 * Drives the running game end to end: each test hands a script to GameSession.Play, which names UI
 * objects by slash paths, clicks, types and drags, and then waits for or asserts on their text and
 * presence. The tests cover registration checks, the new-account story and character creation,
 * announcements across two runs that share a device directory, a reconnect after the server drops
 * the link, prompts the server pushes, logging out and switching accounts, and the SDK login
 * buttons. Within a script, order matters: a step usually waits with Until for its target before
 * clicking it, since the screens appear only after earlier steps.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Account and session: register, character creation, announcements, staying
    /// connected, logging out, switching account and the SDK logins.</summary>
    public class AccountTests
    {
        /// <summary>
        /// Three submits on one register form: an account that is too short, the taken name
        /// "tester", then a free one.
        /// </summary>
        [Fact]
        public void RegisterRefusesShortInputShowsTheTakenNamePromptAndLogsTheNewAccountIn()
        {
            GameSession.Play(game =>
            {
                game.Until("LoginBtns/Official");
                game.Click("LoginBtns/Official");
                game.Click("LoginInputPanel/RegisterBtn");
                game.Until("RegisterUI/Root/RegisterBtn");
                game.Type("RegisterUI/Root/Account", "abc");
                game.Click("RegisterUI/Root/RegisterBtn");
                // The short-input tip is read straight after the click, with no wait, so this
                // check has to settle within the click itself.
                Assert.Equal("账号和密码至少需要6位", game.Text("SmallTip/Bg/Text"));

                // The password is first typed here, and the name-taken tip is awaited with
                // UntilText, unlike the short-input tip above.
                game.Type("RegisterUI/Root/Account", "tester");
                game.Type("RegisterUI/Root/Password", "123456");
                game.Click("RegisterUI/Root/RegisterBtn");
                game.UntilText("SmallTip/Bg/Text", "该名字已被使用");
                // The form is still open, so a refused name leaves the player on the register
                // screen.
                Assert.True(game.Has("RegisterUI/Root/RegisterBtn"));

                // Only the account changes; the password typed for "tester" stays in its field and
                // is reused.
                game.Type("RegisterUI/Root/Account", "newbie");
                game.Click("RegisterUI/Root/RegisterBtn");
                game.Until("LoginnedBtns/StartBtn");
                Assert.Equal("newbie", game.Text("LoginPanel/Account"));
                Assert.False(game.Has("RegisterUI/Root/RegisterBtn"));
            });
        }

        /// <summary>
        /// A fresh account goes through the opening story into role creation, has two names
        /// refused, then a taken one, and ends on the main screen with its new role.
        /// </summary>
        [Fact]
        public void ANewAccountSeesTheOpeningStoryCreatesACharacterAndReachesTheMainScreen()
        {
            GameSession.Play(game =>
            {
                game.LogIn("newbie", "123456");
                game.Until("LoginnedBtns/StartBtn");
                game.Click("LoginnedBtns/StartBtn");
                game.Until("PoltTalkPanel/Content");
                game.UntilText("PoltTalkPanel/Content", "迷雾笼罩大陆已有百年，召唤师们的契约之力正在苏醒。");
                game.Click("PoltTalkPanel/NextBtn");
                game.UntilText("PoltTalkPanel/Content", "欢迎你，年轻的召唤师。");
                // The test does not fix how many story pages follow, so it clicks on, pausing 1.5
                // seconds each time, until the create button is there.
                while (!game.Has("RoleChoicesUI/Root/CreateBtn")) { game.Click("PoltTalkPanel/NextBtn"); game.Wait(1.5f); }
                Assert.False(game.Has("PoltUI"));
                // The name field arrives filled in with a three-character name.
                Assert.Equal(3, game.Text("NameInput/m_TextComponent").Length);

                // "ab" is one character short of the three the tip asks for.
                game.Type("RoleChoicesUI/Root/NameInput", "ab");
                game.Click("RoleChoicesUI/Root/CreateBtn");
                Assert.Equal("名字至少需要3个字符", game.Text("OkTip/Bg/Text"));
                game.Click("OkTip/OkBtn");
                // "No va" differs from the later accepted "Nova" only by its space, so the space
                // is what gets the illegal-character tip.
                game.Type("RoleChoicesUI/Root/NameInput", "No va");
                game.Click("RoleChoicesUI/Root/CreateBtn");
                Assert.Equal("含有非法字符", game.Text("OkTip/Bg/Text"));
                game.Click("OkTip/OkBtn");

                // "Aria" is the role name the default account shows on the main screen in the
                // reconnect test, so it is already taken.
                game.Type("RoleChoicesUI/Root/NameInput", "Aria");
                game.Click("RoleChoicesUI/Root/CreateBtn");
                game.UntilText("SmallTip/Bg/Text", "该名字已被使用");
                // After the refusal the field holds something other than the refused name.
                Assert.NotEqual("Aria", game.Text("NameInput/m_TextComponent"));

                game.Type("RoleChoicesUI/Root/NameInput", "Nova");
                game.Click("RoleChoicesUI/Root/CreateBtn");
                game.Until("MainUI/Root/MainUpPanel/Player/RoleName");
                Assert.Equal("Nova", game.Text("MainUpPanel/Player/RoleName"));
                Assert.Equal("1", game.Text("MainUpPanel/Player/Level"));
                Assert.Equal("第一赛季", game.Text("MainUpPanel/RankInfo/SeaSonName"));
                Assert.False(game.Has("RoleChoicesUI"));
            });
        }

        /// <summary>
        /// Both runs get the same device directory, so what the first run stores is still there for
        /// the second, and the pop-up is expected not to come back. The directory is deleted in
        /// finally even when an assertion fails.
        /// </summary>
        [Fact]
        public void TheAnnouncementButtonOpensItAgainAndALaterStartTheSameDayDoesNotPopItUp()
        {
            // A fresh GUID (format "N", 32 hex digits) gives each test run its own directory.
            var device = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                GameSession.Play(game =>
                {
                    game.Until("AnnouncementUI/Root/Panel/Title");
                    game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                    Assert.False(game.Has("AnnouncementUI/Root/Panel/Title"));
                    game.Click("LoginUI/Root/AnnouncementBtn");
                    game.Until("AnnouncementUI/Root/Panel/Title");
                    Assert.Equal("The test server is open.", game.Text("AnnouncementUI/Root/Panel/Scroll/Content"));
                }, device);
                GameSession.Play(game =>
                {
                    game.Until("LoginBtns/Official");
                    // The 2 seconds give the announcement time to pop up on its own before its
                    // absence is checked.
                    game.Wait(2);
                    Assert.False(game.Has("AnnouncementUI/Root/Panel/Title"));
                    game.Click("LoginUI/Root/AnnouncementBtn");
                    game.Until("AnnouncementUI/Root/Panel/Title");
                    Assert.Equal("Welcome", game.Text("AnnouncementUI/Root/Panel/Title"));
                }, device);
            }
            finally { Directory.Delete(device, true); }
        }

        /// <summary>
        /// After a drop, the reconnect notice appears and then goes away, and a message pushed
        /// afterwards must still reach the main screen.
        /// </summary>
        [Fact]
        public void ADroppedConnectionShowsTheReconnectNoticeConnectsAndLogsInAgain()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Server("drop");
                game.Until("ReconnectPanel/Reconnecting");
                game.UntilGone("ReconnectPanel/Reconnecting");
                // the new connection carries the server's messages again
                game.Server("push {\"type\": \"MSG_UPDATE_CHAR_DATA\", \"class\": \"UpdateCharMsg\", \"body\": {\"_list\": [{\"_type\": \"GOLD\", \"_value\": 777}]}}");
                // The gold value is only checked after the reconnect, so 777 proves that the new
                // connection delivers pushes.
                game.UntilText("MainUpPanel/Currency/Gold", "777");
                Assert.Equal("Aria", game.Text("MainUpPanel/Player/RoleName"));
            });
        }

        /// <summary>
        /// Two pushed notices replace each other in the OK tip only upward in level; the button of
        /// the final prompt asks the game to quit.
        /// </summary>
        [Fact]
        public void TheServerClosingAndANewClientVersionShowTheirPrompts()
        {
            GameSession.Play(game =>
            {
                // The server-close notice is pushed first, so the client-update prompt below
                // replaces it.
                game.EnterMainScreen();
                game.Server("push {\"type\": \"MSG_NOTIFY_SERVER_CLOSE\"}");
                game.UntilText("OkTip/Bg/Text", "服务器维护中");
                Assert.Equal("退出", game.Text("OkTip/OkBtn/Text"));
                game.Server("push {\"type\": \"MSG_NOTIFY_CLIENT_UPDATE\"}");
                game.UntilText("OkTip/Bg/Text", "客户端有新版本，请重启游戏");
                // the restart prompt (level 100) is not replaced by a later lower one
                game.Server("push {\"type\": \"MSG_NOTIFY_SERVER_CLOSE\"}");
                game.Wait(1);
                Assert.Equal("客户端有新版本，请重启游戏", game.Text("OkTip/Bg/Text"));
                game.Click("OkTip/OkBtn");
                Assert.True(game.QuitRequested);
            });
        }

        [Fact]
        public void LogOutReturnsToTheLoginScreenAndSwitchAccountLogsAnotherAccountIn()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Set");
                game.Until("SetUI/Root/Tabs/Account");
                game.Click("SetUI/Root/Tabs/Account");
                Assert.Equal("tester", game.Text("AccoutSetPanel/Account"));
                game.Click("AccoutSetPanel/LogoutBtn");
                Assert.Equal("确定退出登录吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.Until("LoginBtns/Official");
                Assert.False(game.Has("MainUI"));

                // logging out and switching account forget the password, not the account
                game.Click("LoginBtns/Official");
                game.Until("LoginInputPanel/Account");
                Assert.Equal("tester", game.Text("LoginInputPanel/Account/m_TextComponent"));
                game.Type("LoginInputPanel/Password", "123456");
                game.Click("LoginInputPanel/LoginBtn");
                game.Until("LoginPanel/CutBtn");
                game.Click("LoginPanel/CutBtn");
                game.Until("LoginInputPanel/Account");
                // A null text shows the password field was emptied by the switch, while the
                // account field above kept "tester".
                Assert.Null(game.Text("LoginInputPanel/Password/m_TextComponent"));
                game.Type("LoginInputPanel/Account", "newbie");
                game.Type("LoginInputPanel/Password", "123456");
                game.Click("LoginInputPanel/LoginBtn");
                game.Until("LoginPanel/CutBtn");
                game.UntilText("LoginPanel/Account", "newbie");
            });
        }

        /// <summary>
        /// Each of the three SDK buttons returns without leaving the waiting overlay. ZaldeVex
        /// shows the overlay until it times out, and no login screen follows any of the four.
        /// </summary>
        [Fact]
        public void SdkLoginsEndNotSignedInAndNothingLogsIn()
        {
            GameSession.Play(game =>
            {
                game.Until("LoginBtns/Official");
                foreach (var sdk in new[] { "Facebook", "GameCenter", "GooglePlayGame" })
                {
                    game.Click("LoginBtns/" + sdk);
                    // The SDK's name goes into the failure message, so a failing run shows which
                    // button left the overlay open.
                    Assert.False(game.Has("WaitingUI/Root/Panel"), sdk + " left the waiting overlay open");
                }
                game.Click("LoginBtns/ZaldeVex");
                Assert.True(game.Has("WaitingUI/Root/Panel"));
                game.UntilGone("WaitingUI/Root/Panel");
                // The extra second lets a late login show itself before the login buttons are
                // checked.
                game.Wait(1);
                Assert.True(game.Has("LoginBtns/Official"));
                Assert.False(game.Has("LoginnedBtns"));
                Assert.False(game.Has("LoginInputPanel/Account"));
            });
        }
    }
}
