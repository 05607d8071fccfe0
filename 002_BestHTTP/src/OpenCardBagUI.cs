/*
 * Runs a card-pack opening screen one pack at a time. Show splits each reward into packs in
 * _rewardList, and UpdateUI prepares the pack at _curIndex. The first pack opens when its 3D model
 * is clicked; later packs open straight away through NextOpenCardBag. Face-down cards are dealt
 * into a fan and flipped by click, drag or the fast button, with effects chosen by grade. When the
 * last card of a pack is flipped, Next turns any listed Grade1 cards into items that fly into
 * slots and sends a break request before moving to the next pack or closing. Closing early hands
 * the remaining cards to CardPackResultUI; otherwise it broadcasts the achievement popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using MSG;
using System.Linq;
using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;

public class OpenCardBagUI : BaseUI, IDragHandler
{
    private const float FilpTime = 0.5f;

    [Header("一键开启卡包数量限制")]
    public int FastCount = 1;

    [Header("卡包icon")] public Image CardBagIcon;

    [Header("卡包数量")] public Text CardBagCount;

    public Button NextBtn;

    public TextMeshProUGUI NextText;

    [Header("一键开启")] public Button FastFilpBtn;

    public GameObject CardsParent;

    public GameObject ItemsParent;

    [Header("点击卡牌进行查看")] public Text checkText;

    [Header("卡包模型")] public GameObject CardBagModel;

    // 卡包开启特效
    [Header("卡包开启特效")] public GameObject CardBagOpenEffect;

    // 箭头特效
    [Header("箭头特效")] public GameObject ArrowObj;

    public GameObject PropsParent;

    [Header("奖品移动时间")]
    public float KnaspItemTime = 2f;

    /// <summary>
    /// The arrow hint is shown after dealing only when the pack holds more cards than this.
    /// </summary>
    [Header("卡牌张数播放箭头特效")]
    public int Num = 1;

    [Header("角色出现延迟时间")]
    public float CharaterDelay = 0.5f;

    public OpenCardModelPanel OpenCardModelPanel;

    private GameObject cardItemClone;

    private GameObject effectZhuanShi;

    private GameObject effectGold;

    private GameObject effectSilver;

    private GameObject cardBackObj;

    private GameObject effectFashu;

    private GameObject effectSuicong;

    public GameObject awardItemObj;

    /// <summary>
    /// Packs in opening order; _curIndex points into this list and may equal its Count once every
    /// pack has been handled.
    /// </summary>
    private List<RewardCardBag> _rewardList = new List<RewardCardBag>();

    private List<Card> _allCards = new List<Card>();

    /// <summary>
    /// Set when the pack model is clicked, and cleared by ResetUI at the start of every pack. It
    /// blocks further model clicks and decides what the fast button does.
    /// </summary>
    private bool isOpening = false;

    /// <summary>
    /// Number of cards flipped in the current pack; the Next button appears when it reaches the
    /// pack's card count.
    /// </summary>
    private int filpCardCount = 0;

    private int _curIndex = 0;

    private List<int> _propList = new List<int>();

    /// <summary>
    /// Local positions of flipped card backs. OpenCardBag uses them to tell flipped cards from
    /// unflipped ones, because card backs carry no other flipped flag.
    /// </summary>
    private List<Vector3> _cardsPos = new List<Vector3>();

    /// <summary>
    /// Allows drag flipping; OnDrag clears it after a Grade4 card, and ResetUI or OpenCardBag sets
    /// it again.
    /// </summary>
    private bool isDrag = true;

    private System.Action _closeCallBack;

    private List<ItemModel> _itemList = new List<ItemModel>();

    /// <summary>
    /// Item slots under ItemsParent, inactive ones included, filled in order by InitItemData.
    /// </summary>
    private KnapsackItem[] _knapsackItems;

    [Header("开钻石特效时间")]
    public float DiamondCardEffectTime = 2f;

    public override void AddListener()
    {
        base.AddListener();
        // The GONO_OPEN_CARDBAG message runs OpenCardBag, which re-enables unflipped cards after a
        // Grade4 showcase. ReleaseListner must remove the same handler.
        Messenger.AddListener(MSG_OPENCARDBAG.GONO_OPEN_CARDBAG.ToString(), OpenCardBag);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_OPENCARDBAG.GONO_OPEN_CARDBAG.ToString(), OpenCardBag);
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Each prefab and the slot array are loaded only while still null, so repeated loads reuse
        // them.
        if (cardItemClone == null)
        {
            cardItemClone = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
        }

        if(effectGold == null)
        {
            effectGold = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_Card_open_A");
        }

        if (effectSilver == null)
        {
            effectSilver = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_Card_open_B");
        }

        if (effectZhuanShi == null)
        {
            effectZhuanShi = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_Card_open_C");
        }
        if (effectFashu == null)
        {
            effectFashu = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_ui_fenjie_fashu");
        }
        if (effectSuicong == null)
        {
            effectSuicong = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_ui_fenjie_suicong");
        }
        if (awardItemObj == null)
        {
            awardItemObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/KnapItem");
        }

        if (_knapsackItems == null)
        {
            _knapsackItems = ItemsParent.GetComponentsInChildren<KnapsackItem>(true);
        }

        OpenCardModelPanel.OnLoad();

        NextBtn.onClick.AddListener(Invoke_Next);

        FastFilpBtn.onClick.AddListener(Invoke_Fast);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // Clears cards and hides every control before the new pack is shown, which also resets
        // isOpening and isDrag.
        ResetUI();

        RewardCardBag rcb = _rewardList[_curIndex];
        // Indexes _rewardList directly, so Show must have filled the list and _curIndex must be in
        // range.
        _allCards.AddRange(rcb.cards);

        if (rcb != null)
        {
            // Only the first pack waits for a click on the model; later packs are dealt by
            // NextOpenCardBag at the end of this method.
            CardBagModel.SetActive(_curIndex == 0);
            checkText.gameObject.SetActive(true);

            // Example: with 5 packs and _curIndex 0, the count shows X5 and the fast button
            // appears because 5 > FastCount (1); on the last pack, 1 > 1 fails and it stays
            // hidden.
            int leftcardBag = _rewardList.Count - _curIndex;
            FastFilpBtn.gameObject.SetActive(leftcardBag > FastCount);
            CardBagCount.text = "X" + leftcardBag;

            RENMERIODebuger.Log("reward id:" + rcb.rewardId);

            var itemConfig = ItemConfig.FinditemById((int)rcb.rewardId);
            if(itemConfig != null)
            {
                PackageConfig.package pkg = ItemHelper.GetPackage(itemConfig);
                // Falls back to card back id 0 when the item has no package data; the back prefab
                // loaded here is used by CreateCardItems for every card in this pack.
                int cardBackId = pkg == null ? 0 : pkg.card_back_id;

                CardBagIcon.sprite = ItemHelper.GetItemSprite(itemConfig);
                cardBackObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + CardBackConfig.FindcardbackById(cardBackId).draw);
            }
            else
            {
                RENMERIODebuger.LogError("找不到ItemConfig,id:" + rcb.rewardId);
            }
        }

        if (_curIndex > 0)
        {
            NextOpenCardBag();
        }
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetMouseButtonDown(0))
        {
            // Ignores clicks while a pack is opening, so the opening animation and timer start
            // only once.
            if (isOpening) return;

            Ray clickRay = UnitySingleton<UIRoot>.Instance.UICamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit clickedObject;

            // The ray comes from the UI camera, so the model needs a collider to be picked. An
            // inactive model is not hit, which is why later packs never take this path.
            if (Physics.Raycast(clickRay, out clickedObject))
            {
                if (clickedObject.collider.gameObject == CardBagModel)
                {
                    isOpening = true;

                    CardBagModel.GetComponent<Animator>().Play("standby1");
                    CardBagOpenEffect.SetActive(true);
                    FastFilpBtn.gameObject.SetActive(false);
                    // The count drops by one before the cards appear: with 3 packs and _curIndex 0
                    // it changes from X3 to X2.
                    CardBagCount.text = "X" + (_rewardList.Count - _curIndex - 1);

                    // After 1.3 seconds, OpenCardBagCallBack hides the model and deals the cards.
                    TimerManager.Instance.Excute(1.3f, OpenCardBagCallBack);
                    Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_kaikabao1");
                }
            }

            // Any click anywhere hides the arrow hint.
            if(ArrowObj.activeInHierarchy)
            {
                ArrowObj.SetActive(false);
            }
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        ResetUI();

        // Reached with packs still to go when the user closes early or uses the fast button before
        // opening. The loop starts at _curIndex, so the current pack's cards are included in the
        // result list.
        if (_curIndex < _rewardList.Count)
        {
            List<Card> cards = new List<Card>();
            for (int i = _curIndex, max = _rewardList.Count; i < max; ++i)
            {
                cards.AddRange(_rewardList[i].cards);
            }
            CardPackResultUI.Open(cards, _closeCallBack);        
        }
        else
        {
            //卡包打开完后才检查 成就弹框
            Messenger.Broadcast<System.Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), _closeCallBack);
        }
    }

    /// <summary>
    /// Entry point; onClose is passed on to whichever screen Invoke_Close opens next.
    /// </summary>
    public void Show(List<RewardConTent> rewards, Action onClose)
    {
        _closeCallBack = onClose;
        _rewardList.Clear();
        for (int i = 0, max = rewards.Count; i < max; ++i)
        {
            _rewardList.AddRange(CreateRewardCardBag(rewards[i]));
        }

        _curIndex = 0;

        // With no packs, closes at once; the empty list sends Invoke_Close to the achievement
        // branch.
        if (_rewardList != null && _rewardList.Count > 0)
        {
            UpdateUI();
        }
        else
        {
            Invoke_Close();
            RENMERIODebuger.LogError("卡包奖励数据为空");
        }
    }

    /// <summary>
    /// Splits one reward's cards into rewardnum packs of equal size. Example: 10 cards with
    /// rewardnum 2 give count 5, so packs start at indexes 0 and 5 and each holds 5 cards.
    /// </summary>
    private List<RewardCardBag> CreateRewardCardBag(RewardConTent reward)
    {
        List<RewardCardBag> list = new List<RewardCardBag>();

        int num = (int)reward.rewardnum;
        int count = reward.rewardcard.Count / num;

        for (int i = 0, max = reward.rewardcard.Count; i < max; ++i)
        {
            // A new pack starts on every multiple of count; every later card goes into the last
            // pack in the list.
            if (i % count == 0)
            {
                var rcb = new RewardCardBag();
                rcb.rewardId = reward.rewardid;
                list.Add(rcb);
            }

            uint uid = reward.rewardcard[i].card_uid;
            RENMERIODebuger.LogError("card uid:" + uid);
            Card card = Singleton<ProxyCard>.Instance.GetCardByUid(uid);
            // Cards that ProxyCard cannot find by uid are skipped, so a pack may hold fewer cards
            // than count.
            if (card != null && list.Count > 0)
            {
                list[list.Count - 1].cards.Add(card);
            }
        }

        return list;
    }

    /// <summary>
    /// One pack to open: the reward item id, which sets the icon and card back, plus the cards it
    /// contains.
    /// </summary>
    public class RewardCardBag
    {
        public uint rewardId;
        public List<Card> cards = new List<Card>();
    }

    private void ResetUI()
    {
        isDrag = true;
        isOpening = false;
        CardBagModel.SetActive(false);
        CardBagOpenEffect.SetActive(false);
        ArrowObj.gameObject.SetActive(false);
        checkText.gameObject.SetActive(false);
        FastFilpBtn.gameObject.SetActive(false);
        NextBtn.gameObject.SetActive(false);
        // Destroys the card objects of the previous pack, so nothing from it stays on screen.
        ToolUtils.DestroyChildren(CardsParent.transform);
        PropsParent.gameObject.SetActive(false);
        OpenCardModelPanel.gameObject.SetActive(false);
    }

    private void OpenCardBagCallBack()
    {
        CardBagModel.SetActive(false);
        CreateCardItems();

        if (_curIndex < _rewardList.Count && _rewardList[_curIndex] != null)
        {
            // The arrow hint is shown only for packs with more than Num cards.
            ArrowObj.gameObject.SetActive(_rewardList[_curIndex].cards.Count > Num);
        }
    }

    private void CreateCardItems()
    {
        // Clears old cards, the flip counter and the recorded positions, so flip tracking always
        // starts fresh for the current pack.
        ToolUtils.DestroyChildren(CardsParent.transform);
        filpCardCount = 0;
        _cardsPos.Clear();
        RewardCardBag rcb = _rewardList[_curIndex];
        // A single card is shown larger (1.5) and lower; packs of two or more use scale 1.12.
        if (rcb.cards.Count == 1)
        {
            CardsParent.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            CardsParent.transform.localPosition = new Vector3(0, -80, 0);
        }
        else
        {
            CardsParent.transform.localScale = new Vector3(1.12f, 1.12f, 1);
            CardsParent.transform.localPosition = new Vector3(0, -30, 0);
        }
        if (rcb != null)
        {
            for (int i = 0, max = rcb.cards.Count; i < max; ++i)
            {
                Card card = rcb.cards[i];
                var cardBackItem = ToolUtils.AddChild(CardsParent, cardBackObj);
                cardBackItem.transform.localScale = new Vector3(0.55f, 0.55f, 1);
                Button check = cardBackItem.AddComponent<Button>();
                // The card back's button stays disabled until ActionComplete runs, so cards cannot
                // be flipped while they are still moving.
                check.enabled = false;
                check.onClick.AddListener(() => { Invoke_Filp_Card(check.gameObject); });
                GameObject cardItem = UnityEngine.Object.Instantiate(cardItemClone);

                cardItem.transform.SetParent(cardBackItem.transform, false);
                cardItem.GetComponent<CardItem>().SetData(card);
                // _flipCard2 looks up the face by this exact name.
                cardItem.name = "CardItem";              
                cardItem.transform.localPosition = new Vector3(0, -50, 0);
                cardItem.transform.localScale = new Vector3(1, 1, 1);
                cardBackItem.transform.localPosition = new Vector3(-50, 100, 0);
                // The face starts turned 90° on Y, edge-on and inactive. _flipCard2 shows it and
                // rotates it back to 0, finishing the flip after the back has turned away.
                cardItem.transform.eulerAngles = new Vector3(0, 90, 0);

                cardItem.SetActive(false);
                var btn = cardItem.GetComponent<Button>();
                if (btn == null)
                {
                    btn = cardItem.AddComponent<Button>();
                }
                // The face button opens CardDetailUI; Invoke_Filp_Card enables it only once the
                // card has been flipped.
                btn.enabled = false;
                btn.onClick.AddListener(() => 
                {
                    CardDetailUI.Open(cardItem.GetComponent<CardItem>().Data, true,true);
                });

                Vector3 v3 = Vector3.zero;
                // Fan layout for up to five cards: the centre card goes to (0,100), then pairs are
                // placed at ±220 and ±440 on X, tilted ±10° and ±20°. Any index above 4 keeps
                // Vector3.zero and moves to the parent's origin.
                switch (i)
                {
                    case 0:
                        v3 = new Vector3(0, 100, 0);
                        break;
                    case 1:
                        v3 = new Vector3(-220, 82, 0);
                        cardBackItem.transform.DORotate(new Vector3(0, 0, 10), 0.5f);
                        break;
                    case 2:
                        v3 = new Vector3(220, 82, 0);
                        cardBackItem.transform.DORotate(new Vector3(0, 0, -10), 0.5f);
                        break;
                    case 3:
                        v3 = new Vector3(-440, 25, 0);
                        cardBackItem.transform.DORotate(new Vector3(0, 0, 20), 0.5f);
                        break;
                    case 4:
                        v3 = new Vector3(440, 25, 0);
                        cardBackItem.transform.DORotate(new Vector3(0, 0, -20), 0.5f);
                        break;
                    default:
                        break;
                }

                // All moves take the same 0.5 seconds, so only the last card's tween calls
                // ActionComplete to enable every card at once.
                if (i == rcb.cards.Count - 1)
                {
                    cardBackItem.transform.DOLocalMove(v3, 0.5f, false).OnComplete(ActionComplete);
                }
                else
                {
                    cardBackItem.transform.DOLocalMove(v3, 0.5f, false);
                }
            }
        }
    }

    /// <summary>
    /// 自动分解
    /// </summary>
    private void AutoBreak(List<Card> autoCards)
    {
        List<uint> idList = GetAllUids(autoCards);
        if (idList.Count > 0)
        {
            // Sends a single BREAK_ALL request for all given uids; nothing is sent for an empty
            // list.
            Singleton<ProxyCard>.Instance.MSG_CARDBREAKCARD_REQ(idList, BreakCardReqMsg.type.BREAK_ALL);
        }
    }

    private List<uint> GetAllUids(List<Card> autoCards)
    {
        List<uint> list = new List<uint>();
        for (int i = 0, length = autoCards.Count; i < length; i++)
        {
            list.Add(autoCards[i].Uid);
        }

        return list;
    }

    private void Break_Amation(GameObject go)
    {
        ToolUtils.AddChild(go, effectSilver);
    }

    /// <summary>
    /// 动画完成后,允许拖拽
    /// </summary>
    private void ActionComplete()
    {
        // Enables the Button on every child of CardsParent; each child is a card back created by
        // CreateCardItems.
        for (int i = 0; i < CardsParent.transform.childCount; i++)
        {
            Button btn = CardsParent.transform.GetChild(i).GetComponent<Button>();
            btn.enabled = true;
        }
    }

    private void Invoke_Filp_Card(GameObject go, bool isPlayEffect = true)
    {
        // Disabled first, so the same card cannot be flipped twice by click, drag and the fast
        // button.
        go.GetComponent<Button>().enabled = false;
        FlipCard(go);
        var info = go.GetComponentInChildren<CardItem>(true);
        var cardInfo = info.Data;
        if (isPlayEffect)
        {
            GameObject effectObj = null;
            // Grade3 uses the gold effect, Grade4 the diamond effect and Grade2 the silver effect;
            // other grades get no effect.
            if (cardInfo.card.grade == (int)Define.CardGradeType.Grade3)
            {
                effectObj = ToolUtils.AddChild(go, effectGold);
            }
            else if (cardInfo.card.grade == (int)Define.CardGradeType.Grade4)
            {
                effectObj = ToolUtils.AddChild(go, effectZhuanShi);
            }
            else if (cardInfo.card.grade == (int)Define.CardGradeType.Grade2)
            {
                effectObj = ToolUtils.AddChild(go, effectSilver);
            }
        }

        //是表示新卡开关
        bool isNew = Singleton<ProxyCard>.Instance.IsNewCard((uint)cardInfo.card.id);
        info.SetNewActive(isNew);
        // The break marker appears only on Grade1 cards that are in ProxyCard's break list.
        info.SetBreakObjActive((cardInfo.card.grade == (int)Define.CardGradeType.Grade1) && Singleton<ProxyCard>.Instance.GetBreakCards().Contains(cardInfo));
        info.GetComponent<Button>().enabled = true;
        filpCardCount++;
        // Records where this back sits, so OpenCardBag can keep it disabled later.
        _cardsPos.Add(go.transform.localPosition);
        RewardCardBag rcb = _rewardList[_curIndex];
        // Example: in a 5-card pack the fifth flip hides the hint and shows Next, labelled Next if
        // another pack follows and Finish otherwise.
        if (filpCardCount == rcb.cards.Count)
        {
            checkText.gameObject.SetActive(false);
            NextBtn.gameObject.SetActive(true);
            if (_curIndex + 1 < _rewardList.Count)
            {
                NextText.text = TextUtil.Next;
            }
            else
            {
                NextText.text = TextUtil.Finish;
            }
        }
    }

    /// <summary>
    /// 下一包
    /// </summary>
    public void Invoke_Next()
    {
        NextBtn.gameObject.SetActive(false);
        // The pack is read before _curIndex advances, so the items and break check below use the
        // pack just finished.
        RewardCardBag rcb = _rewardList[_curIndex];
        _propList = ToolUtils.GetPropID(rcb.cards);
        InitItemData();

        _curIndex++;
        if (_curIndex < _rewardList.Count)
        {
            // If any card is broken, breakAnimation starts at 0.5 s, and the next pack or the
            // close waits until 1 + KnaspItemTime seconds. With KnaspItemTime 2, that is 3 s,
            // after the items have landed.
            if (_hasBreakCard(rcb.cards))
            {
                TimerManager.Instance.Excute(0.5f, breakAnimation);
                //等物品移动结束再更新界面
                TimerManager.Instance.Excute(1f + KnaspItemTime, UpdateUI);
            }
            else
            {
                UpdateUI();
            }
        }
        else
        {
            if (_hasBreakCard(rcb.cards))
            {
                TimerManager.Instance.Excute(0.5f, breakAnimation);
                //等物品移动结束再退出界面
                TimerManager.Instance.Excute(1f + KnaspItemTime, Invoke_Close);
            }
            else
            {
                Invoke_Close();
            }
        }
    }

    /// <summary>
    /// 一键开启
    /// </summary>
    private void Invoke_Fast()
    {
        // isOpening is true only after the first pack's model has been clicked; there it flips
        // every card whose back is still enabled. Otherwise, including every later pack since
        // ResetUI clears the flag, it closes and leaves the unopened cards to CardPackResultUI.
        if (isOpening)
        {
            for (int i = 0; i < CardsParent.transform.childCount; i++)
            {
                GameObject go = CardsParent.transform.GetChild(i).gameObject;
                Button btn = go.GetComponent<Button>();
                if (btn.enabled)
                {
                    Invoke_Filp_Card(go);
                }
            }
        }
        else
        {
            Invoke_Close();
        }
    }

    #region 卡牌翻转
    public void FlipCard(GameObject obj)
    {
        // Stops running tweens on the back and its Root first, so a flip is not mixed with the
        // dealing move or an earlier flip.
        obj.transform.DOKill(false);
        obj.transform.Find("Root").DOKill(false);
        // First half of the flip: the back's Root turns to -90° on Y over FlipCardTimeHalf, then
        // _flipCard2 swaps in the face.
        obj.transform.Find("Root").DOLocalRotate(new Vector3(0, -90, 0), BattleUtil.FlipCardTimeHalf).OnComplete(() => { _flipCard2(obj); }).SetEase(Ease.InQuad);
    }

    private void _flipCard2(GameObject go)
    {
        GameObject cardItem = go.transform.Find("CardItem").gameObject;
        cardItem.gameObject.SetActive(true);
        // Second half: the back's Root is hidden and the face turns from 90° to 0° in the same
        // time, so the whole flip takes twice FlipCardTimeHalf.
        go.transform.Find("Root").gameObject.SetActive(false);
        cardItem.transform.DOLocalRotate(new Vector3(0, 0, 0), BattleUtil.FlipCardTimeHalf).SetEase(Ease.InQuad);
        var item = cardItem.GetComponentInChildren<CardItem>(true);
        Card cardInfo = item.Data;
        //播放钻石卡动效
        if (cardInfo.card.grade == (int)Define.CardGradeType.Grade4)
        {
            // A Grade4 card disables every card back and, after CharaterDelay, shows the model
            // panel. The backs stay disabled until the GONO_OPEN_CARDBAG message runs OpenCardBag.
            DiamondCardOpenCardEffect();
            TimerManager.Instance.Excute(CharaterDelay, () => {
                OpenCardModelPanel.gameObject.SetActive(true);
                OpenCardModelPanel.SetData(cardInfo);
            });
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        for (int i = 0; i < CardsParent.transform.childCount; i++)
        {
            GameObject go = CardsParent.transform.GetChild(i).gameObject;
            Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // Flips every enabled card back under the pointer, so one drag can turn several cards.
            bool bo = RectTransformUtility.RectangleContainsScreenPoint(go.transform as RectTransform, mousePosition,Canvas.worldCamera);
            if (bo && isDrag)
            {
                Button btn = go.GetComponent<Button>();
                if (btn.enabled)
                {
                    Invoke_Filp_Card(go);
                    CardItem cardItem = go.GetComponentInChildren<CardItem>(true);
                    Debug.LogError("cardItem.Data.card.grade: " + cardItem.Data.card.grade);
                    // Drag flipping stops after a Grade4 card so the drag cannot flip other cards
                    // while the showcase plays; OpenCardBag sets isDrag again.
                    if (cardItem.Data.card.grade == (int)Define.CardGradeType.Grade4)
                    {
                        isDrag = false;
                        break;
                    }
                }
            }
        }
    }

    #endregion

    #region 掉落物品

    private void InitItemData()
    {
        // Hides every slot, then fills slots in order with one zero-count entry per prop id;
        // Break_Fx adds the real amounts when its flying items land.
        _itemList.Clear();

        foreach (var item in _knapsackItems)
        {
            item.gameObject.SetActive(false);
        }

        if (_propList.Count > 0)
        {
            foreach (var propId in _propList)
            {
                _itemList.Add(new ItemModel(propId, 0));
            }
   
            for (int i = 0, max = _itemList.Count; i < max; ++i)
            {
                _knapsackItems[i].SetData(_itemList[i]);
                bool isActive = _propList.Contains(_itemList[i].Config.id);
                _knapsackItems[i].gameObject.SetActive(true);
            }

            // Marks the layout for rebuild so the newly shown slots are arranged again.
            LayoutRebuilder.MarkLayoutForRebuild(ItemsParent.transform as RectTransform);
        }
    }

    /// <summary>
    /// 分解特效
    /// </summary>
    private void Break_Fx(CardItem _cardItem)
    {
        List<ItemModel> _propItemList = new List<ItemModel>();
        if(_cardItem.Data.cardGrade != null)
        {
            // Every break yields gold equal to show_money, plus one extra item chosen by the
            // card's colour from 1 to 5.
            _propItemList.Add(new ItemModel((int)Define.PropType.Gold, _cardItem.Data.cardGrade.show_money));
            if (_cardItem.Data.colour == 1)
            {
                // The eat_item string becomes an int array read as [item id, count].
                var item = ToolUtils.ConvertStrToInt(_cardItem.Data.cardGrade.eat_item1);
              _propItemList.Add(new ItemModel(item[0], item[1]));
            }
            else if (_cardItem.Data.colour == 2)
            {
                var item = ToolUtils.ConvertStrToInt(_cardItem.Data.cardGrade.eat_item2);
                _propItemList.Add(new ItemModel(item[0], item[1]));
            }
            else if (_cardItem.Data.colour == 3)
            {
                var item = ToolUtils.ConvertStrToInt(_cardItem.Data.cardGrade.eat_item3);
                _propItemList.Add(new ItemModel(item[0], item[1]));
            }
            else if (_cardItem.Data.colour == 4)
            {
                var item = ToolUtils.ConvertStrToInt(_cardItem.Data.cardGrade.eat_item4);
                _propItemList.Add(new ItemModel(item[0], item[1]));
            }
            else if (_cardItem.Data.colour == 5)
            {
            var item = ToolUtils.ConvertStrToInt(_cardItem.Data.cardGrade.eat_item5);
                _propItemList.Add(new ItemModel(item[0], item[1]));
            }
        }

        if(_propItemList != null)
        {
            GameObject obj;
            // Hero cards use the follower effect; all other types use the spell effect.
            if (_cardItem.Data.card.type == (int)Define.CardType.hero)
            {
                obj = Instantiate(effectSuicong);
            }
            else
            {
                obj = Instantiate(effectFashu);
            }

            if(obj!= null)
            {
                obj.gameObject.SetActive(true);
                ToolUtils.SetParentAndReset(obj.transform, _cardItem.transform.parent);
            }
   
            foreach (var propItem in _propItemList)
            {
                GameObject go = GameObject.Instantiate(awardItemObj);
                if(go.activeInHierarchy != true)
                {
                    go.gameObject.SetActive(true);
                }
                go.GetComponent<KnapsackItem>().SetData(propItem);
                // Each reward starts at the card's world position at half scale, under this UI's
                // transform.
                go.transform.position = _cardItem.transform.position;
                go.transform.localScale = Vector3.one * 0.5f;
                GameObject toObj = GetSimilar(propItem);
                go.transform.SetParent(transform);
                // The flight runs only when GetSimilar finds a slot with the same config. It takes
                // KnaspItemTime / 2, then adds the amount to the slot's count and destroys the
                // flying copy.
                if (toObj != null)
                {
                    var paths = new Vector3[3];
                    paths[0] = go.transform.position;
                    paths[1] = new Vector3(go.transform.position.x + toObj.transform.position.x / 2, go.transform.position.y + toObj.transform.position.y / 2, toObj.transform.position.z);
                    paths[2] = toObj.transform.position;
                    go.transform.DOPath(paths, KnaspItemTime / 2, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        KnapsackItem item = toObj.GetComponent<KnapsackItem>();
                        item.SetItemNum(item.Data.Num + propItem.Num);
                        Destroy(go);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Returns the first slot whose data config equals the item's, checking hidden slots as well,
    /// or null if there is none.
    /// </summary>
    private GameObject GetSimilar(ItemModel itemModel)
    {
        foreach (var item in _knapsackItems)
        {
            if (item.Data.Config == itemModel.Config)
            {
                return item.gameObject;
            }
        }
        return null;
    }


    void breakAnimation()
    {
        FastFilpBtn.gameObject.SetActive(false);
        PropsParent.SetActive(true);
        NextBtn.gameObject.SetActive(false);
        //需要分解的卡片
        List<Card> needCards = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), Define.CardGradeType.Grade1);
        // Runs after every card has been flipped, so every face is active and is found here.
        CardItem[] cardItems = CardsParent.GetComponentsInChildren<CardItem>();
        List<Card> _needBreaks = new List<Card>();  
        for (int i = 0, length = cardItems.Length; i < length; i++)
        {
            if (cardItems[i].Data.card.grade == (int)Define.CardGradeType.Grade1 && needCards.Contains(cardItems[i].Data))
            {
                Break_Fx(cardItems[i]);
                _needBreaks.Add(cardItems[i].Data);
            }
            // Every face is hidden, broken or not, so only the flying items stay visible.
            cardItems[i].gameObject.SetActive(false);
        }

        // The request goes out after KnaspItemTime / 2, the length of the item flight. With
        // KnaspItemTime 2, that is 1 s after this method, or 1.5 s after Next.
        TimerManager.Instance.Excute(KnaspItemTime / 2, () => { AutoBreak(_needBreaks); });
    }

    /// <summary>
    /// True if any card in the pack is a Grade1 card in the current break list; the filtered list
    /// is built again for each card.
    /// </summary>
    bool _hasBreakCard(List<Card> cards)
    {
        bool hasBreakCard = false;
        foreach (var card in cards)
        {
            if(ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), Define.CardGradeType.Grade1).Contains(card))
            {
                hasBreakCard = true;
            }
        }
        return hasBreakCard;
    }

    #endregion

    /// <summary>
    /// 钻石卡牌开卡效果
    /// </summary>
    void DiamondCardOpenCardEffect()
    {
        // Disables every card back, flipped or not, so nothing else can be flipped while the
        // Grade4 showcase plays.
        CardBackItem[] cardBackItems = CardsParent.GetComponentsInChildren<CardBackItem>();
        for (int i = 0, length = cardBackItems.Length; i < length; i++)
        {
            cardBackItems[i].GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// 滑动转动
    /// </summary>
    void OpenCardBag()
    {
        // Re-enables drag flipping and every card back whose position is not in _cardsPos, which
        // means every card not yet flipped.
        isDrag = true;
        CardBackItem[] cardBackItems = CardsParent.GetComponentsInChildren<CardBackItem>();
        for (int i = 0, length = cardBackItems.Length; i < length; i++)
        {
            cardBackItems[i].GetComponent<Button>().enabled = !_cardsPos.Contains(cardBackItems[i].transform.localPosition);
        }
    }

    /// <summary>
    /// Used for packs after the first: it updates the count and deals the cards at once, with no
    /// model click or 1.3-second delay.
    /// </summary>
    void NextOpenCardBag()
    {
        CardBagCount.text = "X" + (_rewardList.Count - _curIndex - 1);
        OpenCardBagCallBack();
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_kaikabao1");
    }
}
