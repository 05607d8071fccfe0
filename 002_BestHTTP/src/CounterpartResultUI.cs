/*
 * Shows the end-of-battle result screen for stage and arena battles: a win or lose title, the
 * player's figure, the reward items and, for stages, the star rating with next-stage or retry
 * actions. Init reads the outcome and rewards from the ProxyBattle, ProxyRoom and ProxyUser
 * singletons. For arena it rebuilds the BattleEndRes gold, exp and item awards into a
 * UseItemResMsg, so both modes share one reward path. Rewards then appear one at a time through a
 * self-rescheduling timer, while card rewards go to AwardManager after the same delay.
 * Invoke_Return, Invoke_CardsEdit and the ClOSE_UI message close through the overridden
 * Invoke_Close, which also notifies the battle type behaviour; Invoke_Match calls the base close
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Collections.Generic;
using NorlaLix;
using MSG;

public class CounterpartResultUI : BaseUI
{
    public Image TitleImg;
    public Image FigureImg;
    public Transform AwardParent;
    [Header("下关或者重新挑战按钮")]
    public GameObject StageNextObj;
    [Header("关闭当前界面按钮")]
    public GameObject CloseObj;
    [Header("首次通过奖励图标")]
    public GameObject FirstAwardObj;
    [Header("等待动作时间")]
    public float WaitForTime;
    [Header("播放奖励时间")]
    public float RewardTime;
    [Header("下一关")]
    public TextMeshProUGUI StateTxt;
    [Header("返回界面")]
    public TextMeshProUGUI ClostTxt;
    [Header("失败时弹出的界面")]
    public GameObject LoseObj;
    [Header("亮星星列表")]
    public Image[] stars;
    [Header("暗星列表")]
    public Image[] blackStars;
    [Header("星级描述")]
    public Text[] Desc;
    [Header("三星内容节点")]
    public GameObject objnode;
    private HeadAndFrameItem _headAnFrameItem;
    private SyncCharMsg _syncCharMsg;

    /// <summary>
    /// Prefab loaded once in OnLoad and instantiated once per reward by CreateAward.
    /// </summary>
    private GameObject awardItem;
    /// <summary>
    /// Stays null when there is nothing to show. Stages take it from ProxyBattle; arena builds it
    /// here from BattleEndRes.
    /// </summary>
    private UseItemResMsg useItemResMsg;
    /// <summary>
    /// Queue drained front-first by _PopAward. After Init it is the same list object as
    /// useItemResMsg.reward, so popping empties that list too.
    /// </summary>
    List<RewardConTent> rewardList = new List<RewardConTent>();
    BATTLE_TYPE _battleType;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_COMPARE_STUDY.ClOSE_UI.ToString(), Invoke_Close);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        // Removes the same delegate that AddListener registered, so the handler does not outlive
        // the UI.
        Messenger.RemoveListener(MSG_COMPARE_STUDY.ClOSE_UI.ToString(), Invoke_Close);
    }


    public override void Init()
    {
        base.Init();
        // 设置标题
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
        {
            // Victory means the player's camp_id equals the battle's win_id. The same test recurs
            // for the reward gate, the stage button text and Invoke_Match.
            TitleImg.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_win");
            LoseObj.SetActive(false);
        }
        else
        {
            TitleImg.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_lose");
            LoseObj.SetActive(true);
        }
        
        // 设置召唤师头像
        _syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        // The battle type is read once here and drives every branch below.
        _battleType = Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.BattleType;
        SummonerFigureConfig.summonerfigure _sh = SummonerFigureConfig.FindsummonerfigureById(_syncCharMsg.skin);
        // With no figure config for the skin, FigureImg keeps whatever sprite it already had.
        if (_sh != null)
        {
            FigureImg.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + _sh.ico);
        }

        if (_battleType == BATTLE_TYPE.BattleType_Stage)
        {
            // The server's result is used as is. Its src_id and errorCode also carry the stage id
            // and the star bits that are read further down.
            useItemResMsg = Singleton<ProxyBattle>.Instance.UseItemResMsg; 
        }
        else if(_battleType == BATTLE_TYPE.BattleType_Arena)
        {
            // 添加三星
            SetNoneStar();
            DescisEmpty(false);

            msg_BattleEndRes _battleEndRes = Singleton<ProxyBattle>.Instance.BattleEndRes;
            // && binds tighter than ||, so under the null check hasItem is true when the award
            // list is non-empty, exp is positive or gold is non-zero.
            bool hasItem = _battleEndRes != null && (_battleEndRes.award_list != null && _battleEndRes.award_list.Count > 0 || _battleEndRes.award_exp > 0 || _battleEndRes.award_gold != 0);
            if (_battleEndRes != null && hasItem)
            {
                // errorCode 0 marks the built message as a success, which the card pass below
                // requires.
                useItemResMsg = new UseItemResMsg();
                useItemResMsg.errorCode = 0;

                //如果金币加经验不为0，则创建UseItemreaward
                if (_battleEndRes.award_gold > 0)
                {
                    RewardConTent _rewardGold = new RewardConTent();
                    _rewardGold.rewardtype = (uint)RewardConTent.REWARDMARK.REWARD_COIN;
                    _rewardGold.rewardid = (uint)Define.PropType.Gold;
                    _rewardGold.rewardnum = _battleEndRes.award_gold;
                    useItemResMsg.reward.Add(_rewardGold);
                }
                if (_battleEndRes.award_exp > 0)
                {
                    RewardConTent _rewardExp = new RewardConTent();
                    _rewardExp.rewardtype = (uint)RewardConTent.REWARDMARK.REWARD_COIN;
                    _rewardExp.rewardid = (uint)Define.PropType.PlayerExp;
                    _rewardExp.rewardnum = _battleEndRes.award_exp;
                    useItemResMsg.reward.Add(_rewardExp);
                }
                if (_battleEndRes.award_list != null)
                {
                    foreach (msg_AwardData _awardData in _battleEndRes.award_list)
                    {
                        RewardConTent _reward = new RewardConTent();
                        // Every entry in award_list is typed REWARD_COIN, whatever its id is. So none
                        // of them counts as a REWARD_CARD in the card pass below.
                        _reward.rewardtype = (uint)RewardConTent.REWARDMARK.REWARD_COIN;
                        _reward.rewardid = (uint)_awardData._id;
                        _reward.rewardnum = (uint)_awardData._num;
                        useItemResMsg.reward.Add(_reward);
                    }
                }
            }
        }

        // Provisional value; for stages it is set again from the stage config below.
        StageNextObj.SetActive(_battleType == BATTLE_TYPE.BattleType_Stage);
        //竞技场等非推关卡只有战类型胜利才弹物品
        bool show = _battleType == BATTLE_TYPE.BattleType_Stage || (_battleType == BATTLE_TYPE.BattleType_Arena && Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id);
        // The first-pass badge shows only for stage battles that returned a reward message.
        FirstAwardObj.SetActive(useItemResMsg != null && _battleType == BATTLE_TYPE.BattleType_Stage);
        if (useItemResMsg != null && show == true)
        {
            rewardList = useItemResMsg.reward;
            // Starts the chained pop: the first item after WaitForTime, then one per RewardTime.
            // With three rewards, WaitForTime 1 and RewardTime 0.5, they appear at 1, 1.5 and 2
            // seconds.
            TimerManager.Instance.Excute(WaitForTime, _PopAward);
            
                //发送卡牌请求
                UseItemResMsg _cardUseItemResMsg = new UseItemResMsg();
                // Runs now, before the first pop removes anything from the shared list, so every
                // card reward is still there. The copied entries live in the card message's own
                // list, so later pops do not touch them.
                for (int i = 0; i < useItemResMsg.reward.Count; i++)
                {
                    if (useItemResMsg.reward[i].rewardtype == (uint)RewardConTent.REWARDMARK.REWARD_CARD)
                    {
                        _cardUseItemResMsg.reward.Add(useItemResMsg.reward[i]);
                    }
                }
                // Stage results force 0 here because their errorCode holds star bits, not an
                // error. Arena keeps the 0 set when the message was built.
                _cardUseItemResMsg.errorCode = _battleType == BATTLE_TYPE.BattleType_Stage ? 0 : useItemResMsg.errorCode;
                if (_cardUseItemResMsg != null && _cardUseItemResMsg.errorCode == 0 && _cardUseItemResMsg.reward.Count > 0)
                {
                    // Cards reach AwardManager after the same delay as the first item pop.
                    TimerManager.Instance.Excute(WaitForTime, () =>
                    {
                        Singleton<AwardManager>.Instance.Reward(_cardUseItemResMsg);
                    });
                }
            
        }

        //返回按钮下方文字提示
        if (_battleType == BATTLE_TYPE.BattleType_Stage)
        {
            ClostTxt.text = TextUtil.ReturnBattleStage;

            // Looked up by the current stage id in ProxyStage. When it is null, the next button
            // hides and the retry text is shown.
            BattleStageConfig.battlestage _battlestage = BattleStageConfig.FindbattlestageById((int)Singleton<ProxyStage>.Instance.StageLvId);

            if (StageNextObj)
            {
                StageNextObj.SetActive(_battlestage != null && _battlestage.next_stage_icon != 0);    
            }

            if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
            {
                // unlock is the id of the stage that Invoke_Match challenges next. A win on a
                // stage with unlock > 0 offers the next stage; every other case offers a retry.
                if (_battlestage != null && _battlestage.unlock > 0)
                    StateTxt.text = TextUtil.NextStage;
                else
                    StateTxt.text = TextUtil.Tautology;
            }
            else
            {
                StateTxt.text = TextUtil.Tautology;                
            }


            //添加三星
            uint conditionId = (uint)(useItemResMsg == null ? 0 : useItemResMsg.src_id);
            // For stages, errorCode is the star bitmask and src_id the stage config id. With no
            // message both are 0, so no star lights.
            uint starIndex = (uint)(useItemResMsg == null ? 0 : useItemResMsg.errorCode);
            if (useItemResMsg != null)
            {
                // Cleared after reading, so the shared message that ProxyBattle still holds reads
                // as a success from here on.
                useItemResMsg.errorCode = 0;
            }

            BattleStageConfig.battlestage _config = BattleStageConfig.FindbattlestageById((int)conditionId);

            // The stage level matching conditionId is found through its chapter's battle_id.
            // Without a config or a stage, the whole star block is hidden.
            Stage stage = _config != null ? Singleton<ProxyStage>.Instance.GetStage(_config.battle_id) : null;
            if (stage != null)
            {
                List<StageLevel> levels = stage.GetStageLevels();
                foreach (StageLevel lv in levels)
                {
                    if (lv.Config.id == conditionId)
                    {
                        SetBrightStar((int)starIndex, lv);
                    }
                }
            }
            else
            {
                SetNoneStar();
                DescisEmpty(false);
            }
        }
        else if(_battleType == BATTLE_TYPE.BattleType_Arena)
        {
            ClostTxt.text = TextUtil.DoubleContest;
        }

        Singleton<SummerExpManager>.Instance.PopUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Loaded only on the first OnLoad; later loads reuse the cached prefab.
        if (awardItem == null)
        {
            awardItem = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/AwardItem");
        }
    }


    public override void UpdateUI()
    {
        base.UpdateUI();
    }
    void CreateAward(RewardConTent rewardConTent)
    {
        // Needs awardItem from OnLoad. Each reward becomes one KnapsackItem under AwardParent,
        // showing its id and count.
        GameObject obj = GameObject.Instantiate(awardItem);
        KnapsackItem knapsackItem = obj.GetComponent<KnapsackItem>();
        obj.transform.SetParentAndReset(AwardParent);
        ItemModel _itemModel = new ItemModel((int)rewardConTent.rewardid, (int)rewardConTent.rewardnum);
        knapsackItem.SetData(_itemModel);
    }

    void _PopAward()
    {
        // Rescheduling stops once the list is empty, so the chain ends by itself; an empty list at
        // start pops nothing.
        if (rewardList.Count > 0)
        {
            CreateAward(rewardList[0]);
            rewardList.RemoveAt(0);
            TimerManager.Instance.Excute(RewardTime, _PopAward);
        }
    }
    /// <summary>
    /// Closes through base.Invoke_Close, which skips the override's battle callback. It then stores
    /// a challenge request in LoadSceneAction and removes the battle; the request itself is not
    /// sent here. A win on a stage with unlock &gt; 0 requests the unlock stage and sets
    /// NextStageInBattleResult; any other outcome requests the same stage id again.
    /// </summary>
    public void Invoke_Match()
    {
        base.Invoke_Close();
        
        BattleStageConfig.battlestage _battlestage = BattleStageConfig.FindbattlestageById((int)Singleton<ProxyStage>.Instance.StageLvId);

        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
        {
            if (_battlestage.unlock > 0)
            {
                Singleton<ProxyBattle>.Instance.NextStageInBattleResult = true;
                Singleton<BattleManager>.Instance.BattleMode.LoadSceneAction = () =>
                {
                    Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_battlestage.unlock, Singleton<ProxyStage>.Instance.CardGroup);
                };
                Singleton<BattleManager>.Instance.RemoveBattle();
            }
            else
            {
                Singleton<BattleManager>.Instance.BattleMode.LoadSceneAction = () =>
                {
                    Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_battlestage.id, Singleton<ProxyStage>.Instance.CardGroup);
                };
                Singleton<BattleManager>.Instance.RemoveBattle();
            }

        }
        else
        {
            Singleton<BattleManager>.Instance.BattleMode.LoadSceneAction = () =>
            {
                Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_battlestage.id, Singleton<ProxyStage>.Instance.CardGroup);
            };
            Singleton<BattleManager>.Instance.RemoveBattle();
        }
    }

    public void Invoke_Return()
    {
        Invoke_Close();
    }
    /// <summary>
    /// The base close runs first, then the battle type behaviour is told via
    /// OnCloseCounterpartResultUI.
    /// </summary>
    public override void Invoke_Close()
    {
        base.Invoke_Close();
        Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.OnCloseCounterpartResultUI();
    }
    public void Invoke_CardsEdit()
    {
        Invoke_Close();
        Singleton<UIManager>.Instance.OpenUI(UIType.CardEntranceUI);
    }

    //刷新关卡的星级显示
    public void SetNoneStar()
    {
        // An empty star array skips everything, including hiding objnode. Otherwise blackStars
        // must be at least as long as stars, since both are indexed with the same i.
        if (stars.Length <= 0)
        {
            return;
        }
        objnode.SetActive(false);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
            blackStars[i].gameObject.SetActive(false);
        }
    }

    //描述是否为空
    public void DescisEmpty(bool active)
    {
        objnode.SetActive(active);
        for (int i = 0; i < Desc.Length; i++)
        {
            Desc[i].gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// index is a bitmask: bit 1 lights star 1, bit 2 lights star 2 and bit 4 lights star 3, so 5
    /// lights the first and third. A negative index leaves the stars unchanged.
    /// </summary>
    public void SetBrightStar(int index, StageLevel lv)
    {
        if (index < 0)
        {
            return;
        }
        // With no condition string, both the stars and their descriptions are hidden.
        if (string.IsNullOrEmpty(lv.Config.star_conditions))
        {
            SetNoneStar();
            DescisEmpty(false);
            return;
        }

        // The condition string is split into ints. Star 1 needs more than 2 entries; star 2 needs
        // more than 4, and its text uses entry 3; star 3 needs more than 5.
        List<int> _starCondition = ToolUtils.GetSplitStrToInt(lv.Config.star_conditions);
        if (_starCondition.Count > 0)
        {
            if (_starCondition.Count > 2)
            {
                int _star_1 = index & 1;
                stars[0].gameObject.SetActive(_star_1 != 0 ? true : false);

                Desc[0].text = TextUtil.StageLvStart1;
            }

            if (_starCondition.Count > 4)
            {
                int _star_2 = index & 2;
                stars[1].gameObject.SetActive(_star_2 != 0 ? true : false);
                Desc[1].text = string.Format(TextUtil.StageLvStart2, _starCondition[3]);
            }

            if (_starCondition.Count > 5)
            {
                // Entry 4 picks the third star's text. If it is 3 and entry 5 is 0, StageLvStart3
                // is used; if it is 3 with another entry 5, StageLvStart4 is formatted with that
                // value; anything else formats StageLvStart5 with entry 5.
                if(_starCondition[4] == 3)
                {
                    if(_starCondition[5] == 0)
                    {
                        Desc[2].text = TextUtil.StageLvStart3;
                    }
                    else
                    {
                        Desc[2].text = string.Format(TextUtil.StageLvStart4, _starCondition[5]);
                    }
                }
                else
                {
                    Desc[2].text = string.Format(TextUtil.StageLvStart5, _starCondition[5]);
                }
                 
                int _star_3 = index & 4;
                stars[2].gameObject.SetActive(_star_3 != 0 ? true : false);
            }
        }
    }
}
