/*
 * Shows trial progress during a stage battle. Init decides from the stage config whether the stage
 * is a trial, and health and round events from Messenger update the counters that UpdateUI turns
 * into a progress/target text. Both text fields stay hidden unless the stage is a trial.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BattleTrialPanel : UISinglePanel
{
    public Text TrialType;          //试用类型
    public TextMeshProUGUI Trialnum;    //目标个数
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int, int, int>(MSG_BATTLE.CHARACTER_HEALTH_CHANGED.ToString(), OnCharacterHealthChanged);
        Messenger.AddListener<int>(MSG_BATTLE.ROUND_COUNT_CHANGED.ToString(), OnBattleRoundChanged);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int, int, int>(MSG_BATTLE.CHARACTER_HEALTH_CHANGED.ToString(), OnCharacterHealthChanged);
        Messenger.RemoveListener<int>(MSG_BATTLE.ROUND_COUNT_CHANGED.ToString(), OnBattleRoundChanged);
    }

    public override void Init()
    {
        base.Init();
        if (TrialType != null)
        {
            TrialType.gameObject.SetActive(false);
        }
        if (Trialnum != null)
        {
            Trialnum.gameObject.SetActive(false);
        }
        //得到当前战斗ID
        int id = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id;
        BattleStageConfig.battlestage data=BattleStageConfig.FindbattlestageById(id);
        if (data!=null)
        {
            _stageData = data;
            // A boss_id of zero or more marks the stage as a trial.
            _isTrial = (data.boss_id < 0) ? false : true;
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        if (Trialnum != null)
        {
            // The trial entry is looked up only when Init found stage data.
            TrialConfig.trial data = _stageData != null ? Singleton<ProxyTrial>.Instance.getCurrentById(_stageData.id) : null;
            if (data!=null)
            {
                int trialnumtemp = 0;
                // boss_type 1 counts damage dealt, maximum minus current boss health; any other
                // type counts rounds.
                if (data.boss_type==1)
                {
                    trialnumtemp = _maxHealth - _curHealth;
                }
                else
                {
                    trialnumtemp = _round;
                }
                // The target climbs while progress exceeds it: with needs 10, 20, 30, 40 and
                // progress 25 it passes 10 and 20 and stops at 30, giving 25/30; past the fourth
                // need it stays at the fourth.
                int needNum = data.award_need_1;
                Trialnum.text =trialnumtemp.ToString();
                if (trialnumtemp>needNum)
                {
                    needNum=data.award_need_2;
                }
                  if (trialnumtemp > needNum)
                {
                    needNum=data.award_need_3;
                }

                if (trialnumtemp > needNum)
                {
                    needNum=data.award_need_4;
                }
                Trialnum.text =trialnumtemp+"/"+needNum;

                RENMERIODebuger.LogError(TextUtil.TrialAttCount);
                if (TrialType != null)
                {
                    TrialType.text=(data.boss_type==1)?TextUtil.TrialAttCount:TextUtil.TrialRoundCount;
                }
            }

        }
        if (TrialType != null)
        {
            TrialType.gameObject.SetActive(_isTrial);
        }
        if (Trialnum != null)
        {
            Trialnum.gameObject.SetActive(_isTrial);
        }
    }
    #region 杂类
    /// <summary>
    /// Set in Init; controls whether both text fields are visible.
    /// </summary>
    private bool _isTrial=false;
    private BattleStageConfig.battlestage _stageData;
    private CharacterBase _character;
    private int _curHealth;
    private int _maxHealth;
    private int _round;
    #endregion
    #region 响应处理
    private void OnCharacterHealthChanged(int cardId, int health, int maxhealth)
    {
        if (_stageData==null)
        {
            return;   
        }
        // Only health changes of the stage's boss card count, and a non-positive maximum is
        // ignored.
        if (_stageData.boss_id!=cardId)
        {
            return;
        }
        //设置血量
        if (maxhealth<=0)
        {
            return;
        }
        _curHealth=health;
        _maxHealth=maxhealth;
        UpdateUI();
    }

    /// <summary>
    /// Round changes always refresh the panel, whatever the trial type.
    /// </summary>
    private void OnBattleRoundChanged(int round)
    {
        _round = round;
        UpdateUI();
    }
    #endregion
}
