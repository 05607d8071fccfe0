/*
 * MapBuilder's path search is tested on its own, with no game running. The other tests start a
 * live game and call battle code through game.Run, which returns the lambda's result. The helpers
 * at the end find live characters, grids and hand cards through the BattleManager and ProxyRoom
 * singletons, so they only return something once a battle is on screen.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The rules the battle rests on, through the game's own code: the A* path its map builds
    // (L1), the legality and geometry checks run before anything is sent (L3, in a live battle of
    // the scripted stage), and the battle log's texts (L13).
    public class BattleRulesTests
    {
        /// <summary>
        /// A 5×3 grid, with paths from (0,1) to (4,1); a path lists each step after the start and
        /// ends on the target.
        /// </summary>
        [Fact]
        public void ThePathGoesTheShortestWayAroundObstaclesAndThereIsNoneWhenWalledOff()
        {
            var open = new MapBuilder(5, 3).GetPath(new Vector2Int(0, 1), new Vector2Int(4, 1));
            // Four straight steps, (1,1) to (4,1), with the start left out.
            Assert.Equal(4, open.Count);
            Assert.Equal(new Vector2Int(1, 1), open[0]);
            Assert.Equal(new Vector2Int(4, 1), open[3]);

            var wall = new List<Vector2Int> { new Vector2Int(2, 0), new Vector2Int(2, 1) };
            var around = new MapBuilder(5, 3, wall).GetPath(new Vector2Int(0, 1), new Vector2Int(4, 1));
            // Blocking x=2 on rows 0 and 1 forces a detour through (2,2), six steps such as
            // (1,1),(1,2),(2,2),(3,2),(3,1),(4,1). A diagonal path would take four, so only
            // side-by-side moves count.
            Assert.Equal(6, around.Count);
            Assert.Contains(new Vector2Int(2, 2), around);
            Assert.DoesNotContain(new Vector2Int(2, 1), around);

            wall.Add(new Vector2Int(2, 2));
            // With (2,2) blocked as well, the whole column is closed and the path is empty.
            Assert.Empty(new MapBuilder(5, 3, wall).GetPath(new Vector2Int(0, 1), new Vector2Int(4, 1)));
            // Start equal to the target also gives an empty path, not a one-step path to itself.
            Assert.Empty(new MapBuilder(5, 3).GetPath(new Vector2Int(3, 2), new Vector2Int(3, 2)));
        }

        [Fact]
        public void MovesAttacksAndCardsAreJudgedByReachCostAndSide()
        {
            GameSession.Play(game =>
            {
                BattleTests.IntoTheFirstRound(game);
                // The archer goes on its spawn grid (1,1), the position the checks below measure
                // from.
                game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
                game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health");

                // The archer (move 1, reach 2) on its spawn grid (1, 1).
                Assert.Equal(1, game.Run(() => BattleUtil.JudgeCanMove(Unit("hero_archer"), Grid(2, 1))));
                // (2,2) is diagonal and (3,1) is two steps away, so with a move of 1 both give 0,
                // while (2,1) next door gives 1.
                Assert.Equal(0, game.Run(() => BattleUtil.JudgeCanMove(Unit("hero_archer"), Grid(2, 2))));
                Assert.Equal(0, game.Run(() => BattleUtil.JudgeCanMove(Unit("hero_archer"), Grid(3, 1))));
                Assert.False(game.Run(() => BattleUtil.IsMoveSwap(Unit("hero_archer"), Grid(2, 1))));
                Assert.True(game.Run(() => BattleUtil.JudgeCanAttack(Unit("hero_archer"), Unit("ancient_oppo"))));
                // The archer may attack the enemy ancient but not its own ancient or the enemy
                // summoner, and the summoner is also out of its reach.
                Assert.False(game.Run(() => BattleUtil.JudgeCanAttack(Unit("hero_archer"), Unit("ancient_self"))));
                Assert.False(game.Run(() => BattleUtil.JudgeCanAttack(Unit("hero_archer"), Summoner(false))));
                Assert.False(game.Run(() => BattleUtil.CanAttackByDistance(Unit("hero_archer"), Summoner(false))));
                // A distance counted in grid steps: |1−4| + |2−0| = 3 + 2 = 5. It is called
                // outside Run, with no battle state.
                Assert.Equal(5, BattleUtil.DistanceByIndex(new Vector2Int(1, 2), new Vector2Int(4, 0)));
                // Two left: the guard costs three; the fireball has no enemy unit to aim at yet.
                Assert.False(game.Run(() => BattleUtil.CanUseBattleCard(HandCard(1502))));
                Assert.False(game.Run(() => BattleUtil.CanUseBattleCard(HandCard(1503))));

                game.Click("RoundOperate/EndTurn/Btn");
                game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
                game.Until("RoundOperate/EndTurn/Btn", 30);
                // The other side's guard moved to (3, 0): three steps away, out of the archer's reach.
                Assert.True(game.Run(() => BattleUtil.CanUseBattleCard(HandCard(1503))));
                Assert.False(game.Run(() => BattleUtil.CanAttackByDistance(Unit("hero_archer"), Unit("hero_guard"))));
                // The map is rebuilt for the archer before the query, and the path to the guard's
                // grid has 3 steps: |3−1| + |0−1| = 2 + 1.
                Assert.Equal(3, game.Run(() => { var map = Singleton<BattleManager>.Instance.SceneControl.MapControl; map.RebuildMap(Unit("hero_archer"), true); return map.GetPathIndex(new Vector2Int(1, 1), new Vector2Int(3, 0)).Count; }));
                // A kill aimed at a grid, not a hero, ends at once, so the effects after it run.
                Assert.True(game.Run(() => { bool ended = false; var kill = new EFFECT_TYPE_KILLFIGHTER(); kill.Init(new msg_EffectResultData { e_type = 15, target = new TargetData { t_type = 2 } }, 0); kill.Start(() => ended = true); return ended; }));
            });
        }

        [Fact]
        public void TheBattleLogTellsEffectsAndTriggersInWords()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // One damage result gives its signed value in red.
                Assert.Equal("<color=#ff0000>-3</color>", game.Run(() => BattleRecordUtil.GetEffectTypeRecordDesc(new msg_EffectResultData { e_type = 1, add_hp = -3 })));
                // Two heal results are added up, 1 + 3, and shown once in green as +4.
                Assert.Equal("<color=#00ff00>+4</color>", game.Run(() => BattleRecordUtil.GetEffectTypeRecordDesc(new List<msg_EffectResultData> { new msg_EffectResultData { e_type = 1, add_hp = 1 }, new msg_EffectResultData { e_type = 1, add_hp = 3 } })));
                // A list whose results carry no hp change gives an empty text.
                Assert.Equal("", game.Run(() => BattleRecordUtil.GetEffectTypeRecordDesc(new List<msg_EffectResultData> { new msg_EffectResultData { e_type = 1 }, new msg_EffectResultData { e_type = 3 } })));
                Assert.Equal("攻击<color=#00ff00>+1</color>", game.Run(() => { var r = new msg_EffectResultData { e_type = 5, add_atk = 1 }; r.ext_list.Add(1001); return BattleRecordUtil.GetEffectTypeRecordDesc(r); }));
                Assert.Equal("眩晕", game.Run(() => { var r = new msg_EffectResultData { e_type = 5 }; r.ext_list.Add(1008); return BattleRecordUtil.GetEffectTypeRecordDesc(r); }));
                // The expected text ends with two spaces, so the comparison includes them.
                Assert.Equal("攻击加成消失  ", game.Run(() => { var r = new msg_EffectResultData { e_type = 6 }; r.ext_list.Add(1); r.ext_list.Add(1001); return BattleRecordUtil.GetEffectTypeRecordDesc(r); }));
                Assert.Equal("获得2点费用", game.Run(() => BattleRecordUtil.GetEffectTypeRecordDesc(new msg_EffectResultData { e_type = 14, e_value = 2 })));
                Assert.Equal("消灭", game.Run(() => BattleRecordUtil.GetEffectTypeRecordDesc(new msg_EffectResultData { e_type = 15 })));
                // Positions are written in Vector2Int's "(x, y)" form.
                Assert.Equal("从(1, 1)移动到(2, 1)", game.Run(() => BattleRecordUtil.GetBatleRecordTriggerTypeName(new BattleRecordTriggerInfo { TriggerType = BattleRecordTriggerType.Move, Pos0 = new Vector2Int(1, 1), Pos1 = new Vector2Int(2, 1) })));
                Assert.Equal("交换了2张手牌", game.Run(() => BattleRecordUtil.GetBatleRecordTriggerTypeName(new BattleRecordTriggerInfo { TriggerType = BattleRecordTriggerType.SwapCard, Param0 = 2 })));
                Assert.Equal("使用后触发", game.Run(() => BattleRecordUtil.GetBatleRecordTriggerTypeName(new BattleRecordTriggerInfo { TriggerType = BattleRecordTriggerType.Skill, SkillResult = new msg_TriggerSkillResult { skill_id = 1503 } })));
                // An attack trigger has no text of its own.
                Assert.Equal("", game.Run(() => BattleRecordUtil.GetBatleRecordTriggerTypeName(new BattleRecordTriggerInfo { TriggerType = BattleRecordTriggerType.Attack })));
            });
        }

        /// <summary>
        /// Looks a character up by its object name; Find gives null when none matches, and that
        /// null is then passed into the checks.
        /// </summary>
        static CharacterBase Unit(string name)
        {
            return Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Find(c => c.name == name);
        }

        /// <summary>
        /// Compares each summoner's player id with the local player's, so own=false picks the other
        /// side's summoner.
        /// </summary>
        static CharacterBase Summoner(bool own)
        {
            return Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Find(c => c.CharacterUtilData.CharacterType == CharacterType.Summoner
                && (c.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id) == own);
        }

        static SceneGrid Grid(int x, int y)
        {
            return Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(new Vector2Int(x, y));
        }

        /// <summary>
        /// Searches only the local player's hand area and gives null when that card id is not in
        /// the hand.
        /// </summary>
        static BattleCard HandCard(int cardId)
        {
            return Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id]
                .AllBattleCards[Define.BattleCardAreaType.HandArea].Find(c => c.Card.card.id == cardId);
        }
    }
}
