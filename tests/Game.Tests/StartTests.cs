/*
 * The tests run the start of the game through its UI: login, the server list, the loading screen
 * and the main screen. The successful path checks that the main screen shows the scenario player's
 * name, level and gold. The other tests check that the server list tab resets when reopened and
 * that a wrong password keeps the player on the login screen.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoginServerListAndStartReachTheMainScreenWithThePlayersData()
        {
            GameSession.Play(game =>
            {
                game.LogIn("tester", "123456");
                // The server button appears only once the login has been accepted, so the test
                // waits for it.
                game.Until("LoginnedBtns/ServerBtn");
                game.Click("LoginnedBtns/ServerBtn");
                game.Until("ServerItem(Clone)");
                // The list entry only has to start with Dawn, but once chosen the button must show
                // exactly Dawn.
                Assert.StartsWith("Dawn", game.Text("ServerItem(Clone)/Name"));
                game.Click("ServerItem(Clone)");
                Assert.Equal("Dawn", game.Text("LoginnedBtns/ServerBtn/Name"));
                game.Click("LoginnedBtns/StartBtn");
                // The loading panel is awaited first, so the test checks that the game passes
                // through loading on its way to the main UI.
                game.Until("LoadingUI/Root/ShowPanel");
                game.Until("MainUI/Root/MainUpPanel/Player/RoleName");
                Assert.Equal("Aria", game.Text("MainUpPanel/Player/RoleName"));
                Assert.Equal("5", game.Text("MainUpPanel/Player/Level"));
                Assert.Equal("12345", game.Text("MainUpPanel/Currency/Gold"));
                // The login UI has been removed once the main screen is up.
                Assert.False(game.Has("LoginUI"));
            });
        }

        // The server list opened a second time shows its first tab chosen again.
        [Fact]
        public void TheServerListOpenedAgainHasItsFirstTabOn()
        {
            GameSession.Play(game =>
            {
                game.LogIn("tester", "123456");
                game.Until("LoginnedBtns/ServerBtn");
                game.Click("LoginnedBtns/ServerBtn");
                game.Until("ServerItem(Clone)");
                // Closing the list and opening it again is what resets its tab state.
                game.Click("ServerListUI/Root/CloseBtn");
                game.Click("LoginnedBtns/ServerBtn");
                game.Until("ServerItem(Clone)");
                Assert.Equal("on", game.ToggleState("Tabs/TabTemplate(Clone)#1"));
            });
        }

        [Fact]
        public void AWrongPasswordShowsTheGamesPromptAndStaysOnTheLoginScreen()
        {
            GameSession.Play(game =>
            {
                game.LogIn("tester", "654321");
                game.Until("TooltipUI/Root/SmallTip");
                Assert.Equal("账号或密码错误", game.Text("SmallTip/Bg/Text"));
                // The login button is still there and the logged-in buttons never appear.
                Assert.True(game.Has("LoginInputPanel/LoginBtn"));
                Assert.False(game.Has("LoginnedBtns"));
            });
        }
    }
}
