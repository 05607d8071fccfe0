/*
 * Runs the opening hand-swap step of a battle: it marks whether the local player goes first or
 * second, lets them tap hand cards to mark them for replacement, sends the marked cards' indexes
 * in a swap request and then waits for the round to start. OnCanChangeCard opens the panel and
 * enables requests, card taps toggle marks, Invoke_ReqChangeCard sends them, OnChangeHandCard
 * switches to waiting and OnRoundBeginForWaitting closes the panel. While the panel is open,
 * battle inputs are switched off and an overlay covers the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleChangePanel : UISinglePanel
{
    protected BattleUI _manager;
    public GameObject BacObj;

    public List<Transform> ChangeCardsPosTrans; //替换牌的准备框

    public List<GameObject> XianShouObjs;
    public List<GameObject> HouShouObjs;
    public GameObject XianShouTitleObj;
    public GameObject HouShouTitleObj;

    public GameObject DaoJiShiRoot; //倒计时root
    public Text DaoJiShi; //倒计时
    public Text WaitingTxt; //等待文本
    public GameObject ConfirmBtn; //确定按钮
    public UIGlasses UIGlasses;
    public UnityEngine.UI.GridLayoutGroup Grid;

    private bool _openPanel; //打开状态
    private bool _canReq; //可以请求
    //替换牌
    private List<BattleCardItem> _delectCardItems = new List<BattleCardItem>(); //被替换的手牌
    private bool _waitting; //在等待
    /// <summary>
    /// Countdown value below which the next tick sound plays; lowered after each tick and reset to
    /// 5 by OnRoundBegin.
    /// </summary>
    private float _audioTime = 5;

    public override void OnLoad()
    {
        // Builds the overlay once, under the "Bac" child as its first sibling, so it draws behind
        // that child's other contents.
        if(this.UIGlasses == null)
        {
            var temp = transform.Find("Bac").transform;
            if (temp != null)
            {
                this.UIGlasses = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Glasses")).GetComponent<UIGlasses>();
                this.UIGlasses.transform.SetParent(temp);
                this.UIGlasses.transform.localPosition = Vector3.zero;
                this.UIGlasses.transform.SetAsFirstSibling();
            }
        }
    }

    public override void Init()
    {
        base.Init();
        _waitting = false;
        for (int i = 0; i < ChangeCardsPosTrans.Count; i++)
        {
            ChangeCardsPosTrans[i].gameObject.SetActive(false);
        }
        for(int i=0;i<XianShouObjs.Count; i++)
        {
            XianShouObjs[i].SetActive(false);
        }
        for (int i = 0; i < HouShouObjs.Count; i++)
        {
            HouShouObjs[i].SetActive(false);
        }
        XianShouTitleObj.SetActive(false);
        HouShouTitleObj.SetActive(false);
        DaoJiShiRoot.SetActive(true);
        WaitingTxt.gameObject.SetActive(false);
        ConfirmBtn.gameObject.SetActive(true);
        _delectCardItems.Clear();
    }
    public override void OpenPanel(bool forceInit = true)
    {
        _openPanel = true;
        bool isXianShou = Singleton<ProxyRoom>.Instance.XianShou;
        for (int i = 0; i < XianShouObjs.Count; i++)
        {
            XianShouObjs[i].SetActive(isXianShou);
        }
        for (int i = 0; i < HouShouObjs.Count; i++)
        {
            HouShouObjs[i].SetActive(!isXianShou);
        }
        // The visible open (voice sound, background, base open, title) waits
        // BattleUtil.XianHouShouTime, so the first/second markers set above show first; the rest
        // of this method runs at once.
        TimerManager.Instance.Excute(BattleUtil.XianHouShouTime, () =>
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_huanpai");
            BacObj.gameObject.SetActive(true);
            base.OpenPanel(forceInit);
            if (Singleton<ProxyRoom>.Instance.XianShou)
            {
                XianShouTitleObj.SetActive(true);
                HouShouTitleObj.SetActive(false);
            }
            else
            {
                XianShouTitleObj.SetActive(false);
                HouShouTitleObj.SetActive(true);
            }
        });
        // OnCanChangeCard sets _canReq after this returns, so opening through this method alone
        // leaves swapping off.
        _canReq = false;
        this.UIGlasses.gameObject.SetActive(true);
        this.UIGlasses.Change(false, false, true, GameConfig.Instance.BattleUIValue.ChangeCardPanelAlphaValue, 0f, this._manager,null);
        // Battle inputs stay off while the panel is up, so taps don't reach the battlefield;
        // ClosePanel turns them back on.
        foreach (KeyValuePair<uint, BattleInputBase> pair in Singleton<BattleManager>.Instance.BattleMode.BattleInputBases)
        {
            pair.Value.Using = false;
        }
        // BattleUtil.GetPos spreads the hand count with 255 as its spacing argument, and each
        // result becomes one swap frame's local x; positions beyond the number of frames are
        // skipped.
        int amountInHand = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].AllBattleCards[Define.BattleCardAreaType.HandArea].Count;
        List<float> y = BattleUtil.GetPos(255f, amountInHand);
        for (int i = 0; i < y.Count; i++)
        {
            if (ChangeCardsPosTrans.Count >= i + 1)
                ChangeCardsPosTrans[i].transform.localPosition = new Vector3(y[i], 0, 0);
        }
    }
    public override void ClosePanel(bool forceInit = true)
    {
        _openPanel = false;
        base.ClosePanel(forceInit);
        this.UIGlasses.Change(true, false, true, GameConfig.Instance.BattleUIValue.ChangeCardPanelAlphaValue, 0f, this._manager, new Action(this._callback));
        foreach (KeyValuePair<uint, BattleInputBase> pair in Singleton<BattleManager>.Instance.BattleMode.BattleInputBases)
        {
            pair.Value.Using = true;
        }
    }

    /// <summary>
    /// Like ClosePanel, but it skips base.ClosePanel and leaves battle inputs off.
    /// </summary>
    public void CloseNoBase()
    {
        BacObj.gameObject.SetActive(false);
        _openPanel = false;
        this.UIGlasses.Change(true, false, true, GameConfig.Instance.BattleUIValue.ChangeCardPanelAlphaValue, 0f, this._manager, new System.Action(this._callback));
        foreach (KeyValuePair<uint, BattleInputBase> pair in Singleton<BattleManager>.Instance.BattleMode.BattleInputBases)
        {
            pair.Value.Using = false;
        }
    }

    private void _callback()
    {
        this.UIGlasses.gameObject.SetActive(false);
    }

    public void SetData(BattleUI manager)
    {
        _manager = manager;
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<BattleCardItem>(MSG_UI.MSG_UI_ON_POINTER_DOWN_CARD.ToString(), OnPointerDownCard);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<BattleCardItem>(MSG_UI.MSG_UI_ON_POINTER_DOWN_CARD.ToString(), OnPointerDownCard);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public Transform GetPosTrans(int index)
    {
        return ChangeCardsPosTrans[index];
    }

    /// <summary>
    /// Taps are ignored until requests are enabled and while the panel is closed. Each tap flips
    /// the card between marked and unmarked and shows or hides the frame at its CardPos to match,
    /// so a second tap on the same card undoes the first.
    /// </summary>
    private void OnPointerDownCard(BattleCardItem item)
    {
        if (!_canReq)
            return;
        if (!_openPanel)
            return;
        if (_delectCardItems.Contains(item))
        {
            _delectCardItems.Remove(item);
        }
        else
        {
            _delectCardItems.Add(item);
        }
        ChangeCardsPosTrans[item.CardPos].gameObject.SetActive(_delectCardItems.Contains(item));
    }

    /// <summary>
    /// Sends each marked card's Index in tap order; with none marked, the list goes out empty.
    /// </summary>
    public void Invoke_ReqChangeCard()
    {
        if(!_canReq)
            return;
        List<uint> indexs = new List<uint>();
        for (int i = 0; i < _delectCardItems.Count; i++)
        {
            indexs.Add(_delectCardItems[i].Index);
        }
        Singleton<ProxyBattle>.Instance.MSG_CHANGE_HANDCARD_REQ(indexs);
    }

    /// <summary>
    /// Waiting state: requests off, frames, titles and confirm button hidden, waiting text shown.
    /// </summary>
    public void OnChangeHandCard()
    {
        _canReq = false;
        for (int i = 0; i < ChangeCardsPosTrans.Count; i++)
        {
            ChangeCardsPosTrans[i].gameObject.SetActive(false);
        }
        _waitting = true;
        WaitingTxt.gameObject.SetActive(true);
        ConfirmBtn.gameObject.SetActive(false);
        XianShouTitleObj.SetActive(false);
        HouShouTitleObj.SetActive(false);
    }

    public void OnRoundBeginFirst()
    {
        WaitingTxt.gameObject.SetActive(false);
        for (int i = 0; i < ChangeCardsPosTrans.Count;i++)
        {
            ChangeCardsPosTrans[i].gameObject.SetActive(false);
            ConfirmBtn.gameObject.SetActive(false);
            XianShouTitleObj.SetActive(false);
            HouShouTitleObj.SetActive(false);
        }
    }

    /// <summary>
    /// Closes through ClosePanel, which also turns battle inputs back on.
    /// </summary>
    public void OnRoundBeginForWaitting(bool force)
    {
        _waitting = false;
        DaoJiShiRoot.SetActive(false);
        WaitingTxt.gameObject.SetActive(false);
        ClosePanel();
    }

    /// <summary>
    /// OpenPanel clears _canReq, so it must run before the flag is set.
    /// </summary>
    public void OnCanChangeCard()
    {
        OpenPanel();
        _canReq = true;
    }

    public override void Update()
    {
        base.Update();
        // Shows whole seconds, truncated: 4.7 shows as 4. While that value is 0, the card detail
        // view is closed on every frame.
        DaoJiShi.text = ((int)Singleton<ProxyBattle>.Instance.ChangeCardTiming).ToString()+ TextUtil.Second;
        if ((int)Singleton<ProxyBattle>.Instance.ChangeCardTiming == 0)
        {
            Singleton<UIManager>.Instance.CloseUI(UIType.CardDetailUI, false, false);
        }
        // One tick per second for the last five seconds: at 4.8 the sound plays and the threshold
        // drops to 4, so nothing plays again until the timer falls below 4.
        if (Singleton<ProxyBattle>.Instance.ChangeCardTiming < _audioTime)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_huanpaidaojishi");
            _audioTime--;
        }
    }

    public void OnBattleBegin()
    {
        WaitingTxt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-arms the tick sound for the next countdown.
    /// </summary>
    public void OnRoundBegin(bool selfRound)
    {
        _audioTime = 5;
    }
}
