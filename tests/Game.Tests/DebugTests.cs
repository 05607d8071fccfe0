using System;
using System.IO;
using System.Reflection;
using UnityEngine;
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

        // CameraTestUI, opened over a battle when the GameConfig prefab's CameraTestUI is set: its
        // sliders start from the main camera (clamped to their ranges) and drive it; the button
        // hides them.
        [Fact]
        public void TheCameraPanelOpensOverABattleAndItsSlidersDriveTheMainCamera()
        {
            GameSession.Play(game =>
            {
                game.Run(() => { GameConfig.Instance.CameraTestUI = true; });
                BattleTests.IntoTheFirstRound(game);
                Assert.Equal("FieldOfView(1~179)", game.Text("CameraTestUI/Root/Sliders/Item1/Title"));
                Assert.Equal("关闭调节面板", game.Text("CameraTestUI/Root/Btn/Text"));
                Assert.Equal(80f, game.Run(() => Camera.main.transform.localPosition.y));   // the Y slider's least
                game.Run(() => { ((CameraTestUI)Singleton<UIManager>.Instance.GetCurUI(UIType.CameraTestUI)).item1.Slider.value = 45; });
                game.Wait(0.1f);
                Assert.Equal(45f, game.Run(() => Camera.main.fieldOfView));
                game.Click("CameraTestUI/Root/Btn");
                Assert.Equal("打开调节面板", game.Text("CameraTestUI/Root/Btn/Text"));
                Assert.False(game.Has("CameraTestUI/Root/Sliders"));
            });
        }

        // AutoTest, as the GameConfig prefab joins it once its AutoTest_Fight is set (here after the
        // start, so its Awake is run again): from the main screen it opens the tournament; in the
        // battle a match starts, it keeps the hand, turns auto-fight on (the battle server plays
        // the turn) and goes from the result to the rewards.
        [Fact]
        public void TheAutoTestLoopPlaysARankedBattleThroughToItsRewards()
        {
            GameSession.Play(game =>
            {
                game.Run(() =>
                {
                    GameConfig.Instance.AutoTest_Fight = true;
                    typeof(AutoTest).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(GameConfig.Instance.GetComponent<AutoTest>(), null);
                });
                game.EnterMainScreen();
                game.Until("CardGroupInitUI/Root/Decks/Deck1/ChoiceBtn");   // the tournament's first tap
                game.Click("Deck1/ChoiceBtn");
                game.Server("push match_found");
                game.UntilLogged("MSG_CHANGE_HANDCARD_REQ", 30);
                game.UntilLogged("MSG_SET_AUTO_FIGHT_REQ", 30);
                game.Until("AwardUI/Root/Next", 40);
                Assert.Equal("经验+25", game.Text("AwardUI/Root/Player/Exp"));
            });
        }
    }
}
