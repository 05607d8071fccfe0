using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        /// <summary>From the main screen to one's first round of the scripted stage battle: the stage
        /// screens, the story before the battle read through, the mulligan kept as dealt, the win
        /// conditions closed.</summary>
        internal static void IntoTheFirstRound(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("Entries/Stage/StageBtn");
            game.Click("StageUI/Root/FuBen");
            game.Until("Stage(Clone)/Select");
            game.Click("Stage(Clone)/Select");
            Assert.Equal("1-2 溪边营地", game.Text("StageChapterUI2/Root/Name"));
            game.Click("StageChapterUI2/Root/BattleBtn");
            game.Until("PoltTalkPanel/NextBtn", 30);
            Assert.Equal("站住！这片营地归我们了。", game.Text("PoltTalkPanel/Content"));
            game.Click("PoltTalkPanel/NextBtn");
            game.Click("PoltTalkPanel/NextBtn");
            game.Until("Change/First", 30);
            game.Click("Change/Confirm");
            game.Until("WinConditionsUI/Root/CloseBtn", 30);
            game.Wait(0.1f);
            Assert.Equal("击毁敌方神像", game.Text("WinConditionsUI/Root/Content"));
            game.Click("WinConditionsUI/Root/CloseBtn");
            game.Until("RoundOperate/EndTurn/Btn", 30);
        }

        // The stage screen to the scripted stage battle and back: the mulligan, a summon dragged
        // from the hand onto the grid, the end of the turn (the other side's round), an attack that
        // wins, the story after the win, the result screens and the stage screen with the progress
        // the server sent.
        [Fact]
        public void AStageBattleFromTheStageScreenToItsResult()
        {
            GameSession.Play(game =>
            {
                IntoTheFirstRound(game);
                Assert.Equal("3/3", game.Text("MyInfo/Cost"));
                Assert.Equal("林地弓手", game.Text("Hand/BattleCardItem/Root/OneCardItem(Clone)/Name#1"));

                game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
                game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health");
                Assert.Equal("3", game.Text("hero_archer/CharacterUICtrl(Clone)/Property/Health"));
                Assert.Equal("2/3", game.Text("MyInfo/Cost"));

                game.Click("RoundOperate/EndTurn/Btn");
                game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
                game.Until("RoundOperate/EndTurn/Btn", 30);
                Assert.Equal("打得好！", game.Text("BattleFaceDisplayPanel_Oppo/OneFaceItemParent/BattleFaceItem(Clone)/Text"));

                game.Drag("hero_archer", "ancient_oppo");
                game.Until("PoltTalkPanel/NextBtn", 30);
                Assert.Equal("可恶……我们还会回来的！", game.Text("PoltTalkPanel/Content"));
                game.Click("PoltTalkPanel/NextBtn");
                game.Until("BattleResultUI/Root/Win", 30);
                game.Wait(0.1f);
                Assert.Equal("胜利", game.Text("BattleResultUI/Root/Win"));
                game.Click("BattleResultUI/Root/ContinueBtn");
                game.Until("Awards/AwardItem(Clone)/Name#2");
                Assert.Equal("100", game.Text("Awards/AwardItem(Clone)/Text#1"));
                Assert.Equal("金币", game.Text("Awards/AwardItem(Clone)/Name#1"));
                game.Click("CounterpartResultUI/Root/ReturnBtn");
                game.Until("Stages/Stage(Clone)/Select");
                Assert.Equal("1-2", game.Text("Stages/Stage(Clone)/Normal/Open/Name#2"));
            });
        }
    }
}
