using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    // The debug tools on the GameConfig prefab, drawn by OnGUI.
    public class DebugTests
    {
        [Fact]
        public void TheFpsCounterShowsAndSavePicSavesAScreenshotAndUploadsItToTheConfiguredAddress()
        {
            // SavePicture keeps its copy in Application.dataPath, the game's folder.
            string copy = Path.Combine(Program.Repo, "002_BestHTTP", "xx.png");
            try
            {
                GameSession.Play(game =>
                {
                    game.Until("LoginBtns/Official");
                    Assert.Contains("label    FPS: 30.00", game.Gui());
                    game.ClickGui("SavePic");
                    game.UntilLogged("HTTP <- POST upload_file.php path=Bundles/Android/1.0.0.0/spriteatlas/&name=xx.png&file=(file ");
                    game.UntilLogged("HTTP saved ");
                    game.UntilLogged("{\"return_code\":0}");   // the reply, as SavePicture logs it
                });
                byte[] png = File.ReadAllBytes(copy);
                Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
                Assert.Equal(1920, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
                Assert.Equal(1080, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
            }
            finally { File.Delete(copy); }
        }
    }
}
