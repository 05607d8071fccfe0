/*
 * Plays a first start with the update check left on, so the download prompt appears; accepting it
 * must make the main screen read the level cap from the downloaded config.
 */
using Xunit;

namespace Game.Tests
{
    public class HotUpdateTests
    {
        [Fact]
        public void AFirstStartDownloadsTheUpdateAndTheMainScreenShowsItsChangedRow()
        {
            GameSession.Play(game =>
            {
                game.Until("OkCancelTip/OkBtn");
                Assert.Equal("发现新资源（0MB），是否下载？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.EnterMainScreen();
                // Level 5's exp is 600 in Resources/config/SummonerExpConfig.xml, 650 in the
                // downloaded config bundle (stubs/GameServer/make-cdn.sh).
                Assert.Equal("150/650", game.Text("MainUpPanel/Player/ExpValue"));
            }, passUpdate: false);
        }
    }
}
