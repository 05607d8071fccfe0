/*
 * Shows the win conditions of the battle stage named in the start message. Open shows a title and
 * text derived from the stage type when win_conditions is positive. The static Init instead finds
 * the matching StageLevel of the stage's battle and shows its star conditions. Both return whether
 * the panel opened, and closing the panel clears BattleManager's Lock_StageWinCondition.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;
using System.Collections.Generic;

/// <summary>
/// 战斗，胜利龚简单的UI
/// </summary>
public class WinConditionsUI : BaseUI
{
    public Text Title;

    public Text Content;

    public GameObject StgeObj;

    public Text[] Desc;

    public GameObject helpBtn;

    private StageLevel _stageLevel;

    public static bool Open()
    {
        int battleStageId = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id;
        var battlestage =
            BattleStageConfig.FindbattlestageById(battleStageId);
        if (battlestage != null)
        {
            // A zero or negative win_conditions returns false without opening anything; only a
            // missing config is logged.
            if (battlestage.win_conditions > 0)
            {
                WinConditionsUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.WinConditionsUI) as WinConditionsUI;
                if (ui != null)
                {
                    string[] title = TextUtil.WinConditions(battlestage.stage_type);
                    ui.SetData(title[0], title[1]);
                    return true;
                }
            }
        }
        else
        {
            RENMERIODebuger.LogError("查找不到配置 BattleStageConfig, id:" + battleStageId);
        }
        return false;
    }

    public static bool Init()
    {
        int battleStageId = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id;
        var battlestage =
            BattleStageConfig.FindbattlestageById(battleStageId);
        // A missing stage config or stage returns false. So does a stage with no level whose
        // config id equals the battle stage id.
        var stage = battlestage != null ? Singleton<ProxyStage>.Instance.GetStage(battlestage.battle_id) : null;
        if (stage != null)
        {
            List<StageLevel> stageLevels = stage.GetStageLevels();
            foreach (var level in stageLevels)
            {
                if (level.Config.id == battleStageId)
                {
                    WinConditionsUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.WinConditionsUI) as WinConditionsUI;
                    if (ui != null)
                    {
                        ui.SetData(level);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void SetData(string title, string content)
    {
        Title.text = title;
        // In title-only mode, the star-condition block is hidden and the content is passed through
        // ToolUtils.Escaping.
        Content.text = ToolUtils.Escaping(content);
        if (StgeObj != null)
        {
            StgeObj.gameObject.SetActive(false);
        }
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        Singleton<BattleManager>.Instance.Lock_StageWinCondition = false;
    }

    public void InvokeHelp()
    {
        RankRulesUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;
        List<RankRule> rules = new List<RankRule>();
        // Builds a single rule from help_desc. It reads _stageLevel, so SetData(StageLevel) must
        // have run first.
        const int desc_count = 1;
        for (int i = 1; i <= desc_count; i++)
        {
            string desc = _stageLevel.Config.help_desc;
            rules.Add(new RankRule("帮助提示", desc));
        }
        ui.ShowRule(rules);

    }

    public void SetData(StageLevel _curStageLv)
    {
        _stageLevel = _curStageLv;

        if (StgeObj != null)
        {
            StgeObj.gameObject.SetActive(true);
        }

        if (helpBtn)
        {
            // The help button shows only once the level has at least one star.
            helpBtn.SetActive(_curStageLv.Star > 0);
        }
        
        // star_conditions is read as a list of ints, and each line needs enough entries; lines not
        // reached keep their earlier text. Example: [a, b, c, 60, 3, 0] sets Desc[0], fills
        // Desc[1] with 60, and sets Desc[2] to StageLvStart3. A last entry of 45 gives
        // StageLvStart4 with 45 instead. A fifth entry other than 3 gives StageLvStart5 with the
        // sixth entry.
        List<int> list = _curStageLv.Config.star_conditions.GetSplitStrToInt();
        if (list.Count > 2)
        {
            Desc[0].text = TextUtil.StageLvStart1;
        }
        if (list.Count > 4)
        {
            Desc[1].text = string.Format(TextUtil.StageLvStart2, list[3]);
        }

        if (list.Count > 5)
        {
            if (list[4] == 3)
            {
                if (list[5] == 0)
                {
                    Desc[2].text = TextUtil.StageLvStart3;
                }
                else
                {
                    Desc[2].text = string.Format(TextUtil.StageLvStart4, list[5]);
                }
            }
            else
            {
                Desc[2].text = string.Format(TextUtil.StageLvStart5, list[5]);
            }
        }
    }
}
