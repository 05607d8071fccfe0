/*
 * Battle result screen. Init reads msg_BattleEndRes from ProxyBattle, and UpdateUI shows the win
 * or lose title and then reveals parts one at a time through a queue. The queue holds experience,
 * gold (only when award_gold is above 0), honor, then buttons. Each Invoke_Action call removes and
 * runs the front entry. The call that empties the queue also asks SummerExpManager for the upgrade
 * popup, and a call on an empty queue closes the screen. The honor step schedules the item drop
 * panel one second later. Closing removes the battle, and Invoke_Match queues a new match request
 * before removing it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class AwardUI : BaseUI
{
    public Image TitleImage;

    [Header("金币奖励")] public GoldItem GoldItem;

    [Header("玩家经验奖励")] public PlayerItem PlayerItem;

    [Header("玩家荣耀积分奖励")] public HonorItem HonorItem;

    public GameObject ButtonParent;

    [Header("奖级掉落界面")]
    public RewardDropPanel RewardDropPanel;

    private float timer;

    private int battleLevelRecord;

    private int ExpRecord;
    SyncCharMsg syncCharMsg;
    private msg_BattleEndRes BattleEndRes;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner() { base.ReleaseListner(); }
    
    private Dictionary<int, GloryTitleConfig.glorytitle> gloryDict;

    private SummonerExpConfig.summonerexp upGradesummonerexp;

    public override void Init()
    {
        base.Init();
        gloryDict = GloryTitleConfig.GetDict();
        // Read once here; UpdateUI, called just below, and every queued step depend on this
        // result.
        BattleEndRes = Singleton<ProxyBattle>.Instance.BattleEndRes;
        RewardDropPanel.gameObject.SetActive(false);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        RewardDropPanel.OnLoad();
    }

    private List<Action> actionList = new List<Action>();

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Clearing lets a repeated UpdateUI start a fresh queue instead of appending to leftovers.
        actionList.Clear();
        if (BattleEndRes.is_win)
        {
            TitleImage.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_win");
        }
        else
        {
            TitleImage.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_lose");
        }
        // All rows start hidden so that each one appears only when its queued step runs.
        GoldItem.gameObject.SetActive(false);
        PlayerItem.gameObject.SetActive(false);
        HonorItem.gameObject.SetActive(false);
        ButtonParent.gameObject.SetActive(false);
        actionList.Add(ExpBarCallBack);
        if (BattleEndRes.award_gold > 0)
        {
            actionList.Add(DeckCallBack);
        }
        actionList.Add(GloryPointCallBack);
        actionList.Add(ButtonCallback);
        Invoke_Action();
    }

    private void DeckCallBack()
    {
        if (GoldItem != null)
        {
            GoldItem.gameObject.SetActive(true);
            GoldItem.SetData(BattleEndRes);
        }
    }

    private void ExpBarCallBack()
    {
        if (PlayerItem != null)
        {
            PlayerItem.gameObject.SetActive(true);
            PlayerItem.SetData(BattleEndRes);
        }
    }

    private void GloryPointCallBack()
    {
        if (HonorItem != null)
        {
            HonorItem.gameObject.SetActive(true);
            HonorItem.SetData(BattleEndRes);
        }
        // The drop panel follows one second after the honor row appears.
        TimerManager.Instance.Excute(1, RewardDrop);
    }

    private void ButtonCallback()
    {
        ButtonParent.gameObject.SetActive(true);
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        Singleton<BattleManager>.Instance.RemoveBattle();
    }

    public override void Open(Action<BaseUI> mgrOpenComplete)
    {
        base.Open(mgrOpenComplete);
        Messenger.Broadcast(MSG_TEST.MSG_TEST_OPEN_AWARD_UI.ToString());
    }

    private void RewardDrop()
    {
        List<ItemModel> itemModelList = new List<ItemModel>();
        if (BattleEndRes.award_list.Count>0)
        {
            foreach (msg_AwardData node in BattleEndRes.award_list)
            {
                var _itemmodel = new ItemModel(node._id, node._num);
                itemModelList.Add(_itemmodel);
            }
        }
        // The panel is shown and filled only when there are dropped items, but the jump tween
        // below runs either way.
        if (itemModelList.Count > 0)
        {
            RewardDropPanel.gameObject.SetActive(true);
            RewardDropPanel.SetData(itemModelList);
        }
        // Jumps to local position Vector3.one with power 50, one jump, over 0.2 s.
        RewardDropPanel.transform.DOLocalJump(Vector3.one, 50, 1, 0.2f);
    }

    private static Action xp;

    public void Invoke_Action()
    {
        if (actionList.Count > 0)
        {
            // Entries run in queue order. With gold awarded, the first call runs experience and
            // the fourth runs buttons and triggers PopUpgradeUI; a fifth call closes the screen.
            var action = actionList[0];
            actionList.RemoveAt(0);
            if (action != null)
            {
                action();
            }
            if (actionList.Count<= 0)
            {
                Singleton<SummerExpManager>.Instance.PopUpgradeUI();
            }
        }
        else
        {
            Invoke_Close();
        }
    }

    public void Invoke_Match()
    {
        // The request is stored in LoadSceneAction rather than sent here. It uses the rank's card
        // group and the room's MatchBattleType.
        Singleton<BattleManager>.Instance.BattleMode.LoadSceneAction = () =>
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)Singleton<ProxyRank>.Instance.SyncRankMsg.card_group,Singleton<ProxyRoom>.Instance.MatchBattleType);
        };
        Singleton<BattleManager>.Instance.RemoveBattle();
    }
}
