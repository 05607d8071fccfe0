/*
 * Drives the arena pick screen, where the player adds either the left or the right group of
 * alternative cards to their deck. The alternatives from ProxyArena are laid out in order across
 * the left items and then the right items. A pick sends a choose request and records the side in
 * Isleft. When the model broadcasts a card change or a state change, the chosen side plays a
 * selection effect, and the cards refresh or the screen closes after a short delay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ArenaChoiceCardsUI : BaseUI
{
    public GameObject LeftCardParent;
    public GameObject RightCardParent;
    public Button LeftSelectButton;
    public Button RightSelectButton;
    public Button CardsShowBtn;
    public GameObject CardsInfoRoot;

    public Text Count;
    public Text CountText;

    public Transform[] FxPoints;

    private CardsInfoPanel _cardsInfo;
    private OneCardItem[] _leftCardItems;
    private OneCardItem[] _rightCardItems;
    private List<Card> _curCards;
    private List<Card> _alternativeCards;

    /// <summary>
    /// Effect prefab loaded in OnLoad; CreateFx places one hidden copy under each FxPoint.
    /// </summary>
    private GameObject _fxprefab;

    /// <summary>
    /// 是否选择的左边
    /// </summary>
    private bool Isleft;

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_ARENA.MSG_ARENA_CARDS_CHANGE.ToString(), OnChangeCards);
        Messenger.AddListener(MSG_ARENA.MSG_ARENA_STATE_CHANGE.ToString(), OnChangeState);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_ARENA.MSG_ARENA_CARDS_CHANGE.ToString(), OnChangeCards);
        Messenger.RemoveListener(MSG_ARENA.MSG_ARENA_STATE_CHANGE.ToString(), OnChangeState);
    }

    public override void Init()
    {
        base.Init();

        // Both sides' effects are hidden on every open, so none linger from the previous session.
        CloseFx(true);
        CloseFx(false);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _fxprefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_CardSelected",true,false);

        _cardsInfo = CardsInfoPanel.Create(CardsInfoRoot);
        _leftCardItems = LeftCardParent.GetComponentsInChildren<OneCardItem>(true);
        GameObject oneCardItemPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
        // When the layout has no card items, two are created per side from the shared prefab and
        // the array is read again. The click handler is attached only to these created items.
        if (_leftCardItems == null || _leftCardItems.Length <= 0)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject item = ToolUtils.AddChild(LeftCardParent, oneCardItemPrefab);
                EventTriggerListener.Get(item).onClick = Invoke_Card_Click;
            }
            _leftCardItems = LeftCardParent.GetComponentsInChildren<OneCardItem>(true);
        }
        _rightCardItems = RightCardParent.GetComponentsInChildren<OneCardItem>(true);
        if (_rightCardItems == null || _rightCardItems.Length <= 0)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject item = ToolUtils.AddChild(RightCardParent, oneCardItemPrefab);
                EventTriggerListener.Get(item).onClick = Invoke_Card_Click;
            }
            _rightCardItems = RightCardParent.GetComponentsInChildren<OneCardItem>(true);
        }

        for (int i = 0; i < FxPoints.Length; i++)
        {
            CreateFx(FxPoints[i].gameObject);

        }

        CardsShowBtn.onClick.AddListener(Invoke_CardsShow);
        LeftSelectButton.onClick.AddListener(Invoke_Left_Select);
        RightSelectButton.onClick.AddListener(Invoke_Right_Select);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _curCards = Singleton<ProxyArena>.Instance.GetCurCards();
        _alternativeCards = Singleton<ProxyArena>.Instance.GetAlternativeCards();
        // Cards gained per pick is half the alternatives; if fewer than two alternatives arrive,
        // this is zero and the round counter below is left as it was.
        int cardsPerTime = _alternativeCards.Count / 2;
        if(_curCards.Count <= 0)
        {
            CountText.text = TextUtil.Arena_Choice_Color;
        }
        else
        {
            CountText.text = TextUtil.Arena_Choice_Card;
        }
        if (cardsPerTime > 0)
        {
            // For example, four alternatives give cardsPerTime 2. With six deck cards this is pick
            // 4, and a maximum card count of 30 gives 15 picks, so 4 and 15 are passed on, with
            // the current pick capped at the maximum.
            int curTopNum = _curCards.Count / cardsPerTime + 1;
            int maxTopNum = CardUtil.GetMaxCardCountByExpConfig() / cardsPerTime;
            Count.text = TextUtil.NumFormat1(Mathf.Min(curTopNum,maxTopNum),maxTopNum);
        }

        // cursor keeps counting across both loops, so left items take the first alternatives and
        // right items take the rest. With two items per side and four cards, left shows 0 and 1,
        // right shows 2 and 3, and any item without a card is hidden.
        int cursor = 0;
        for (int i = 0, len = _leftCardItems.Length; i < len; i++)
        {
            bool active = cursor < _alternativeCards.Count;
            _leftCardItems[i].gameObject.SetActive(active);
            if (active)
            {
                _leftCardItems[i].SetData(_alternativeCards[cursor]);
            }
            cursor++;
        }
        for (int i = 0, len = _rightCardItems.Length; i < len; i++)
        {
            bool active = cursor < _alternativeCards.Count;
            _rightCardItems[i].gameObject.SetActive(active);
            if (active)
            {
                _rightCardItems[i].SetData(_alternativeCards[cursor]);
            }
            cursor++;
        }

        _UpdateCount();
    }

    private void _UpdateCount()
    {
        _cardsInfo.SetData(_curCards, CardUtil.GetMaxCardCountByExpConfig());
    }

    private void OnChangeCards()
    {
        CloseFx(Isleft);
        ShowFx(Isleft);
        // The refresh runs 0.2 seconds after the effect starts, and the effect is hidden after 1.5
        // seconds. Both are scheduled by method name, so renaming UpdateUI or CloseFxDisplay stops
        // them from running.
        Invoke("UpdateUI", 0.2f);
        Invoke("CloseFxDisplay", 1.5f);
    }

    private void CloseFxDisplay()
    {
        CloseFx(Isleft);
    }

    private void OnChangeState()
    {
        // Any state other than 1 ends picking here: the effect plays and the screen closes after
        // one second.
        if (Singleton<ProxyArena>.Instance.GetCurState() != 1)
        {
            CloseFx(Isleft);
            ShowFx(Isleft);
            Invoke("CloseFxDisplay", 1.5f);
            Invoke("Invoke_Close", 1f);
        }
    }

    public void Invoke_Card_Click(GameObject go)
    {
        OneCardItem item = go.GetComponent<OneCardItem>();
        if (item != null)
        {
            CardDetailUI.Open(item.Data);
        }
    }
    public void Invoke_CardsShow()
    {
        CardsShowUI.Open(Singleton<ProxyArena>.Instance.GetCurCards());
    }

    public void Invoke_Left_Select()
    {
        Isleft = true;
        Left_Req();
    }

    private void Left_Req()
    {
        Singleton<ProxyArena>.Instance.MSG_ARENA_CHOOSE_CARD_REQ(true);
    }

    public void Invoke_Right_Select()
    {
        Isleft = false;
        Right_Req();
    }

    private void Right_Req()
    {
        Singleton<ProxyArena>.Instance.MSG_ARENA_CHOOSE_CARD_REQ(false);
    }

    private void ShowFx(bool _isleft)
    {
        // FxPoints 0 and 1 belong to the left side and every later point belongs to the right, so
        // at least two points are expected.
        if(_isleft)
        {
            for(int i = 0;i < 2;i++)
            {
                // Find depends on the child that CreateFx added under each point keeping this
                // name; if it is missing, Find returns null and the SetActive call fails.
                FxPoints[i].Find("fx_CardSelected(Clone)").gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 2; i < FxPoints.Length; i++)
            {
                FxPoints[i].Find("fx_CardSelected(Clone)").gameObject.SetActive(true);
            }
        }
    }

    private void CloseFx(bool _isleft)
    {
        if (_isleft)
        {
            for (int i = 0; i < 2; i++)
            {
                FxPoints[i].Find("fx_CardSelected(Clone)").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 2; i < FxPoints.Length; i++)
            {
                FxPoints[i].Find("fx_CardSelected(Clone)").gameObject.SetActive(false);
            }
        }
    }

    private void CreateFx(GameObject go)
    {
        GameObject _Fx = ToolUtils.AddChild(go, _fxprefab);
        _Fx.gameObject.SetActive(false);
    }

    public override void Invoke_Close()
    {
       base.Invoke_Close();
        CloseFx(true);
        CloseFx(false);
    }
}
