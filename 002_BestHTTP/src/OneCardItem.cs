/*
 * Renders one card as a UI item: SetData resets tweens and colors, fills name, level, quality,
 * skin image, stats and cost through _UpdateUI, snapshots every child Graphic's color, then
 * rebuilds the small skill icons. That snapshot in _reallyColors is the base that SetItemGray,
 * _initShowBaoPai and ShowDisappear restore or fade from. ShowSkillsDesc lazily creates a skill
 * description panel and, when buffs exist, a buff panel shown after a timer delay; the pending
 * timer handle is cancelled on new data, on a new ShowSkillsDesc call and on destroy. Skill icons
 * are pooled between _items and _pools and reused across SetData calls.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OneCardItem : UIItemBase<Card>
{
    public CanvasGroup CanvasGroup;

    [Header("卡片图片节点")]
    public RectTransform CardIconRoot;

    private CardIcon _cardIcon;

    public RectTransform SkillDescRoot;

    [Header("品质")]
    public Image Quailty;

    [Header("卡面背景Top")]
    public Image TopBoard;

    [Header("职业")]
    public Image Job;

    [Header("介绍")]
    public TMPro.TextMeshProUGUI desc;

    [Header("费点")]
    public TMPro.TextMeshProUGUI Cost;

    [Header("名称")]
    public TMPro.TextMeshProUGUI Name;

    [Header("等级")]
    public Image Lv;

    [Header("血量")]
    public TMPro.TextMeshProUGUI Hp;

    [Header("攻击")]
    public TMPro.TextMeshProUGUI Attack;

    [Header("金卡流光")]
    public GameObject GlodFx;

    [Header("钻石卡流光")]
    public GameObject DiamondFx;

    [Header("色点父节点")]
    public Transform ColorTrans;

    private Image[] _colorImages;

    private GameObject _fxObj;

    public BoxCollider BoxCollider;

    /// <summary>
    /// Original color of each child Graphic, keyed by the component; rebuilt on every SetData so
    /// graying and fading can return to it.
    /// </summary>
    private Dictionary<Graphic, Color> _reallyColors = new Dictionary<Graphic, Color>();

    public Image HeroIconBg;

    public RectTransform InnerSkillDescBac;

    public GameObject ClickBtn;

    private CardSkinsData _skinData;

    public SkillDescPanel SkillDescPanel;

    public CardBuffDescPanel CardBuffDescPanel;

    /// <summary>
    /// Handle of the pending delayed buff-panel timer; zero means nothing is scheduled.
    /// </summary>
    private int _updateBuffActionIndex;

    /// <summary> 爆牌消失 动画 </summary>
    private Action _showDisappearCallback;

    public UnityEngine.UI.GridLayoutGroup Grid;

    private List<Material> _curMaterials = new List<Material>();
    public List<Material> CurMaterials
    {
        get { return _curMaterials; }
        set { _curMaterials = value; }
    }

    /// <summary>
    /// Icons currently shown in Grid; _pools holds hidden ones ready for reuse.
    /// </summary>
    public List<SkillSmallIconItem> _items = new List<SkillSmallIconItem>();
    public List<SkillSmallIconItem> _pools = new List<SkillSmallIconItem>();



    public override void SetData(Card data)
    {
        base.SetData(data);
        ClickBtn.SetActive(false);
        if (Data == null)
        {
            RENMERIODebuger.LogError("卡牌数据为空");
            return;
        }
        if (Data.card == null)
        {
            RENMERIODebuger.LogError("卡牌配置为空");
            return;
        }
        _skinData = Singleton<ProxyCard>.Instance.GetCardSkinDataById(data.card.id);
        // Kills any looping CanvasGroup fade from ShowLoopAlpha before alpha is forced back to 1.
        StopLoopAlpha();
        _initShowBaoPai();
        CanvasGroup.alpha = 1;
        ToolUtils.SetColor(gameObject, ToolUtils.UIWhiteColor);

        // Cancels a buff panel still waiting to appear for the previous card, so it cannot show
        // stale buffs on this one.
        if (_updateBuffActionIndex != 0)
        {
            TimerManager.Instance.Stop(_updateBuffActionIndex);
            _updateBuffActionIndex = 0;
        }
        ShowSkillsDesc(false);
        _UpdateUI();

        // 获取原来的颜色
        _reallyColors.Clear();
        // The snapshot is taken after the white reset and the UI fill, so it records the fresh
        // card's colors; passing true includes inactive children, and the earlier Clear keeps Add
        // from hitting duplicate keys.
        Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
        for (int i = 0; i < graphics.Length; i++)
        {
            _reallyColors.Add(graphics[i], graphics[i].color);
        }
        _initShowBaoPai();
        _updateItem(Data.card, Data.Lv);
    }

    private void _UpdateUI()
    {
        // Data.card.type 1 switches on the hero-only parts below: icon background, job icon and
        // HP/ATK boxes, while the skill description roots are hidden.
        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, Data.card.id));
        string iconBgAtlasName = "Atlas_CardBoard";
        int cotourNum = Data.colour;
        var cardType = Data.card.type;

        //对应等级背景图
        Lv.sprite = UIPathDefines.GetSpriteByPath(iconBgAtlasName, $"card_lv_{Data.Lv}");
        //质量背景
        Quailty.sprite = UIPathDefines.GetSpriteByPath(iconBgAtlasName, string.Format("bg_board_quality_{0}_{1}", 1, Data.card.grade));
        //卡面顶部图片
        TopBoard.sprite = UIPathDefines.GetSpriteByPath(iconBgAtlasName, string.Format("bg_board_decorate_1_{0}", cotourNum));

        HeroIconBg.enabled = cardType == 1;
        if (HeroIconBg.enabled)
        {
            HeroIconBg.sprite = UIPathDefines.GetSpriteByPath(iconBgAtlasName, $"card_pic_bg_{cotourNum}");
        }
        RefreshCardQualityFx();

        Job.gameObject.SetActive(false);
        if (Data.card.type == 1)
        {
            //职业
            Job.gameObject.SetActive(true);
            Job.sprite = UIPathDefines.GetSpriteByPath(iconBgAtlasName, string.Format("icon_occ_{0}", Data.card.kind));
        }
        //根据皮肤获取卡牌信息
        CardSkinConfig.cardskin cardskin = null;
        // A skin id of 0 means no skin is equipped, so cardskin stays null and SetCardSkin falls
        // back to the card's own picture.
        if (_skinData != null && _skinData.now_card_skin != 0U)
        {
            cardskin = CardSkinConfig.FindcardskinById((int)_skinData.now_card_skin);
        }
        SetCardSkin(cardskin);
        if (_cardIcon != null)
        {
            _cardIcon.SetMask(Data.card.type);
        }
        //技能描述读表
        if (Data.card.type == 1)
        {
            SkillDescRoot.gameObject.SetActive(false);
            InnerSkillDescBac.gameObject.SetActive(false);
        }
        else
        {
            SkillDescRoot.gameObject.SetActive(true);
            InnerSkillDescBac.gameObject.SetActive(true);
        }
        //品质节点
        if (_colorImages == null)
        {
            _colorImages = ColorTrans.GetComponentsInChildren<Image>();
        }
        ToolUtils.SetColorPoints(_colorImages, Data);

        // Both stat boxes are hidden first so a non-hero card reused after a hero does not keep
        // old HP/ATK visible.
        Attack.transform.parent.gameObject.SetActive(false);
        Hp.transform.parent.gameObject.SetActive(false);
        if (Data.card.type == 1)
        {
            //hp
            Hp.transform.parent.gameObject.SetActive(true);
            Hp.text = Data.Hp.ToString();
            //Atk
            Attack.transform.parent.gameObject.SetActive(true);
            Attack.text = Data.Atk.ToString();
        }
        UpdateCostText(GetReallyCost().ToString());
        UpdateDescDisplay();

    }

    public void UpdateCostDisplay()
    {
        string color = string.Empty;
        // Compares the base cost with the actual one, e.g. base 5 and actual 3 gives
        // "<color=green>3</color>" as TextMeshPro rich text, equal gives white and higher gives
        // red.
        if (Data.card.cost > GetReallyCost())
        {
            color = "green";
        }
        else if (Data.card.cost == GetReallyCost())
        {
            color = "white";
        }
        else if (Data.card.cost < GetReallyCost())
        {
            color = "red";
        }
        UpdateCostText($"<color={color}>{GetReallyCost()}</color>");
    }

    private void UpdateCostText(string text)
    {
        Cost.text = text;
    }

    /// <summary>
    /// 获取实际费点
    /// </summary>
    /// <returns></returns>
    public int GetReallyCost()
    {
        return Data.GetReallyCost();
    }

    public void SetClickBtn(bool showClick)
    {
        ClickBtn.SetActive(showClick);
    }

    public void Invoke_ClickCard()
    {
        if (Data != null)
        {
            CardDetailUI.Open(Data);
        }
    }

    /// <summary>
    /// 设置卡牌皮肤
    /// </summary>
    /// <param name="cardskin"></param>
    public void SetCardSkin(CardSkinConfig.cardskin cardskin)
    {
        string cardPicStr = null;
        if (cardskin != null)
        {
            //使用配置中的皮肤图片
            cardPicStr = cardskin.skin_card_pic;
        }
        else
        {
            //使用原始图片
            cardPicStr = Data.card.pic;
        }
        //换图标
        if (_cardIcon != null)
        {
            // The icon's GameObject name stores the picture key it was built from, so the same
            // picture is not reloaded.
            if (_cardIcon.gameObject.name == cardPicStr)
            {
                return;
            }
            //销毁旧的卡牌
            ToolUtils.DestroyMyself(_cardIcon.gameObject);
        }
        //创建新的卡牌
        var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject($"Prefabs/Card/{cardPicStr}", true, false);
        if (prefab != null)
        {
            var obj = GameObject.Instantiate(prefab);
            // Placed at the root's origin with unit scale and zero rotation so any prefab lines up
            // inside CardIconRoot.
            obj.transform.SetParent(CardIconRoot);
            (obj.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _cardIcon = obj.GetComponent<CardIcon>();
            _cardIcon.gameObject.name = cardPicStr;
            //卡牌需要正过来显示
            _cardIcon.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// 更新上面的描述
    /// </summary>
    public void UpdateDescDisplay()
    {
        desc.text = Singleton<ProxyCard>.Instance.SetLvRelatedData(Data.card, Data.Lv, Data);
    }

    /// <summary>
    /// 设置灰色
    /// </summary>
    public void SetItemGray(bool isGray, bool ignoreText = true, float duration = 0f)
    {
        if (isGray)
        {
            SetColor(ToolUtils.UIGrayColor, ignoreText, duration);
        }
        else
        {
            foreach (var keyValue in _reallyColors)
            {
                // A zero duration snaps colors back; otherwise any running color tween on that
                // Graphic is killed before tweening back to the recorded color.
                if (duration == 0)
                {
                    keyValue.Key.color = keyValue.Value;
                }
                else
                {
                    keyValue.Key.DOKill();
                    keyValue.Key.DOColor(keyValue.Value, duration);
                }
            }
        }
    }

    public void SetColor(Color color, bool ignoreText = true, float duration = 0, Action callback = null)
    {
        // Glow effects are hidden whenever a tint is applied; they come back only through
        // RefreshCardQualityFx.
        HideCardQualityFx();
        ToolUtils.SetColor(gameObject, color, ignoreText, false, duration, callback);
    }

    /// <summary>
    /// 刷新卡牌光效
    /// </summary>
    public void RefreshCardQualityFx()
    {
        if (GlodFx != null)
        {
            // Grade 3 turns on the gold sweep and grade 4 the diamond one; other grades show
            // neither.
            GlodFx.SetActive(Data.card.grade == 3);
        }
        if (DiamondFx != null)
        {
            DiamondFx.SetActive(Data.card.grade == 4);
        }
    }

    public void HideCardQualityFx()
    {
        if (GlodFx != null)
        {
            GlodFx.SetActive(false);
        }
        if (DiamondFx != null)
        {
            DiamondFx.SetActive(false);
        }
    }

    /// <summary>
    /// 显示技能信息
    /// </summary>
    /// <param name="isActivite"></param>
    public void ShowSkillsDesc(bool isActivite, bool setDescBoardRight = true, BuffControl buffCtrl = null)
    {
        // Stays true unless the card is not type 2 and at least one of its skills has an in-card
        // icon; when true the panel is forced off whatever the caller asked.
        bool reallyIsActivite = true;
        Card data = Data;
        if (data == null)
        {
            return;
        }
        else
        {
            if (data.card.type != 2)
            {
                List<int> ids = CardUtil.GetSkillIds(data.card, data.Lv);
                if (ids != null && ids.Count > 0)
                {
                    for (int i = 0; i < ids.Count; i++)
                    {
                        var skillConfig = SkillConfig.FindskillById(ids[i]);
                        if (skillConfig != null)
                        {
                            if (!string.IsNullOrEmpty(skillConfig.icon_in_card))
                            {
                                reallyIsActivite = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
        if (reallyIsActivite)
        {
            isActivite = false;
        }

        // The panel prefab is loaded only on first need and then kept as a child, scaled by the
        // configured factor.
        if (isActivite && SkillDescPanel == null)
        {
            var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillDescPanel", true, false);
            SkillDescPanel = UnityEngine.GameObject.Instantiate(prefab).GetComponent<SkillDescPanel>();
            SkillDescPanel.transform.SetParent(transform);
            SkillDescPanel.transform.localScale = new UnityEngine.Vector3(GameConfig.Instance.BattleCardShowParam.SkillDescPanelScale,
                 GameConfig.Instance.BattleCardShowParam.SkillDescPanelScale,
                 GameConfig.Instance.BattleCardShowParam.SkillDescPanelScale);
        }
        if (SkillDescPanel != null)
        {
            SkillDescPanel.gameObject.SetActive(isActivite);
            // 偏移，根据设置移动这个描述底板到左或者右边
            (SkillDescPanel.transform as RectTransform).anchoredPosition3D = setDescBoardRight ?
                GameConfig.Instance.BattleWatchCardParam.Battle_CardField_Card_Desc_Right_Pos : GameConfig.Instance.BattleWatchCardParam.Battle_CardField_BUFF_Desc_Left_Pos;
            if (isActivite)
            {
                SetSkillDescData();
            }
        }
        if (_updateBuffActionIndex != 0)
        {
            TimerManager.Instance.Stop(_updateBuffActionIndex);
            _updateBuffActionIndex = 0;
        }
        // With buffs to show, the buff panel appears after the configured delay; otherwise it is
        // updated at once, which also hides it when isActivite is false.
        if (isActivite && buffCtrl != null && buffCtrl.Buffs != null && buffCtrl.Buffs.Count > 0)
        {
            _updateBuffActionIndex = TimerManager.Instance.Excute(GameConfig.Instance.BattleWatchCardParam.Battle_CardField_ShowBuff_Time, () =>
            {
                this._updateBuffPanelLogic(isActivite, setDescBoardRight, buffCtrl);
            });
        }
        else
        {
            this._updateBuffPanelLogic(isActivite, setDescBoardRight, buffCtrl);
        }
    }

    private void _updateBuffPanelLogic(bool isActivite, bool setDescBoardRight = true, BuffControl buffCtrl = null)
    {
        // Created only when it will actually be shown, i.e. active with a non-empty buff list.
        if (isActivite && CardBuffDescPanel == null && buffCtrl != null && buffCtrl.Buffs != null && buffCtrl.Buffs.Count > 0)
        {
            var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/BattleCardItem_Buff", true, false);
            CardBuffDescPanel = UnityEngine.GameObject.Instantiate(prefab).GetComponent<CardBuffDescPanel>();
            CardBuffDescPanel.Init();
            CardBuffDescPanel.transform.SetParent(transform);
            CardBuffDescPanel.transform.localScale = UnityEngine.Vector3.one;
        }
        if (CardBuffDescPanel != null && !isActivite)
        {
            CardBuffDescPanel.gameObject.SetActive(isActivite);
        }

        if (isActivite && buffCtrl != null && buffCtrl.Buffs != null && buffCtrl.Buffs.Count > 0 && CardBuffDescPanel != null)
        {
            CardBuffDescPanel.gameObject.SetActive(isActivite);
            // Stacks the buff panel below the skill panel, e.g. skill panel y 100 and height 200
            // gives y -158. SkillDescPanel exists here because ShowSkillsDesc creates it whenever
            // isActivite is true.
            float panelY = (SkillDescPanel.transform as RectTransform).anchoredPosition3D.y - (SkillDescPanel.transform as RectTransform).sizeDelta.y - 58;
            (CardBuffDescPanel.transform as RectTransform).anchoredPosition3D = new UnityEngine.Vector3((SkillDescPanel.transform as RectTransform).anchoredPosition3D.x, panelY, 0);
            (CardBuffDescPanel.transform as RectTransform).anchoredPosition3D = new UnityEngine.Vector3((setDescBoardRight ? 1 : -1)
                                            * UnityEngine.Mathf.Abs((CardBuffDescPanel.transform as RectTransform).anchoredPosition3D.x) + (setDescBoardRight ? 0 : 116),
                                            (CardBuffDescPanel.transform as RectTransform).anchoredPosition3D.y, (CardBuffDescPanel.transform as RectTransform).anchoredPosition3D.z);
            if (isActivite)
            {
                CardBuffDescPanel.SetData(buffCtrl);
            }
        }
    }

    private void SetSkillDescData()
    {
        if (SkillDescPanel != null)
        {
            Card data = Data;
            if (data != null)
            {
                SkillDescPanel.Init(data.card, data.Lv, data);
            }
        }
    }

    /// <summary>
    /// 显示爆牌卡牌
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="parent"></param>
    public void ShowBaoPai(Action callback, Transform parent)
    {
        // The card icon's material is swapped before the fade so the destroy effect plays over it.
        ChangeMaterialByPicAndBackground("baopai_001");
        ShowDisappear(callback, parent, FxUtil.FxCardDestroy);
    }

    /// <summary>
    /// 更改英雄头像图片和背景
    /// </summary>
    /// <param name="matName"></param>
    public void ChangeMaterialByPicAndBackground(string matName)
    {
        _curMaterials.Clear();
        Material tempMat = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadOther("Materials/" + matName, true) as Material;
        // A copy is made so changing it does not affect the loaded material asset; it is kept in
        // _curMaterials for callers.
        Material mat = UnityEngine.GameObject.Instantiate(tempMat);
        _curMaterials.Add(mat);
        _cardIcon.Image.material = mat;
    }

    /// <summary>
    /// 显示特效消失
    /// </summary>
    /// <param name="fxName"></param>
    /// <returns></returns>
    public FxBase ShowDisappear(Action callback, Transform parent, string fxName, float endAlpha = 0)
    {
        FxBase fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(fxName.ToString(), new FxUtilData()) as FxBase;
        // The effect first takes the card's scale under the card's parent, then moves to the given
        // parent; its world position is set after reparenting so it still lands on the card.
        fx.transform.SetParent(transform.parent);
        fx.transform.localScale = transform.localScale;
        fx.transform.SetParent(parent);
        fx.transform.position = transform.position;
        fx.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        fx.transform.localEulerAngles = transform.localEulerAngles;
        _showDisappearCallback = callback;
        _cardIcon.Image.DOKill();
        // Only the icon fades to endAlpha over 0.667s, and its completion runs the callback once
        // and clears it; the other recorded graphics below always fade to alpha 0.
        _cardIcon.Image.DOColor(new Color(_cardIcon.Image.color.r, _cardIcon.Image.color.g, _cardIcon.Image.color.b, endAlpha), 0.667f).OnComplete(
            () =>
            {
                if (_showDisappearCallback != null)
                {
                    _showDisappearCallback();
                    _showDisappearCallback = null;
                }
            });
        foreach (var graphicObjet in _reallyColors)
        {
            if (graphicObjet.Key != _cardIcon.Image)
            {
                graphicObjet.Key.DOKill();
                graphicObjet.Key.DOColor(new Color(graphicObjet.Key.color.r, graphicObjet.Key.color.g, graphicObjet.Key.color.b, 0), 0.667f);
            }
        }
        return fx;
    }

    /// <summary>
    /// 初始化显示爆牌图片
    /// </summary>
    private void _initShowBaoPai()
    {
        // Stops tweens left by ShowDisappear or SetItemGray and puts every recorded Graphic back
        // to its original color.
        if (_cardIcon != null)
        {
            _cardIcon.Image.DOKill();
        }

        foreach (var graphicObjet in _reallyColors)
        {
            graphicObjet.Key.DOKill();
            graphicObjet.Key.color = graphicObjet.Value;
        }
    }

    public void SetBgRaycastTargetEnable(bool enable)
    {
    }

    /// <summary>
    /// Cancels a pending buff timer so its callback does not touch this destroyed item.
    /// </summary>
    private void OnDestroy()
    {
        if (_updateBuffActionIndex != 0)
        {
            TimerManager.Instance.Stop(_updateBuffActionIndex);
            _updateBuffActionIndex = 0;
        }
    }

    public void ShowLoopAlpha(float endValue, float duration)
    {
        // -1 loops forever and Yoyo fades back and forth between the current alpha and endValue
        // until StopLoopAlpha kills it.
        CanvasGroup.DOFade(endValue, duration).SetLoops(-1, LoopType.Yoyo);
    }

    public void StopLoopAlpha()
    {
        CanvasGroup.DOKill();
    }

    /// <summary>
    /// 初始化Item
    /// </summary>
    private void _initItem()
    {
        // Every shown icon is hidden and returned to the pool before a new set is built.
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
            _pools.Add(_items[i]);
        }
        _items.Clear();
    }

    /// <summary>
    /// 更新Item
    /// </summary>
    /// <param name="card"></param>
    private void _updateItem(CardConfig.card card, int lv)
    {
        _initItem();
        List<int> ids = CardUtil.GetSkillIds(card, lv);
        // A card without skills ends with an empty grid, since the old icons were already pooled.
        if (ids == null || ids.Count == 0)
        {
            return;
        }
        for (int i = 0; i < ids.Count; i++)
        {
            var item = _provideItem(ids[i], lv);
            if (item != null)
            {
                _items.Add(item);
            }
        }
    }

    /// <summary>
    /// 提供图标
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    private SkillSmallIconItem _provideItem(int skillId, int lv)
    {
        SkillConfig.skill skillConfig = SkillConfig.FindskillById(skillId);
        // Only skills with an in-card icon get one, and type 2 cards never get any.
        if (skillConfig == null || string.IsNullOrEmpty(skillConfig.icon_in_card))
        {
            return null;
        }
        if (Data == null || Data.card == null)
        {
            return null;
        }
        if (Data.card.type == 2)
        {
            return null;
        }
        SkillSmallIconItem item = null;
        // Reuses the oldest pooled icon when one exists; new ones are parented under Grid with z
        // reset.
        if (_pools.Count <= 0)
        {
            item = _instantiateItem();
            item.transform.SetParent(Grid.transform);
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            item = _pools[0];
            _pools.RemoveAt(0);
        }
        if (item != null)
        {
            // Moving it to the end keeps the grid order equal to the skill id order, even for
            // reused icons.
            item.transform.SetAsLastSibling();
            item.gameObject.SetActive(true);
            item.UpdateUI(skillConfig, lv);
        }
        return item;
    }

    /// <summary>
    /// 生成一个Item
    /// </summary>
    /// <returns></returns>
    private SkillSmallIconItem _instantiateItem()
    {
        var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.GameObjectLoader.Load("Prefabs/UI/Item/SkillSmallIconItem", true, false) as GameObject;
        SkillSmallIconItem item = UnityEngine.GameObject.Instantiate(prefab).GetComponent<SkillSmallIconItem>();
        return item;
    }
}
