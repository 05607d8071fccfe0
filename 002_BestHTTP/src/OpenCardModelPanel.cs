/*
 * Shows a drawn card either as a 3D character model spawned from a pool or as a card item cloned
 * from a prefab, and scales Root up from a small size. SetData stores the card, refreshes the
 * description area (skill preview and name), then builds the model or the card depending on
 * IsModel. The model path takes the model id from the card's current skin when one is set, and
 * otherwise from the hero config. Invoke_Close scales Root back down; when that tween finishes,
 * Close clears the card, returns the model to its pool, hides the panel and broadcasts
 * MSG_OPENCARDBAG.GONO_OPEN_CARDBAG.
 */
using MSG;
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抽卡界面播放卡片的动画
/// </summary>
public class OpenCardModelPanel : UISinglePanel
{
    public SkillPreviewPanel SkillPreviewPanel;
    public RectTransform DescRoot;

    /// <summary>
    /// The scale-in in ModelClip and the scale-out in CloseModelClip each last half of this value,
    /// so the default 3 gives 1.5 seconds each way.
    /// </summary>
    [Header("动画播放时间")] public float DiamondCardEffectTime = 3f;

    [Header("停留展示时间")] public float StopTime = 2f;

    [Header("显示模型(true 为显示模型 false 为显示卡片)")] public bool IsModel = true;

    /// <summary>
    /// Passed to LoadModelById as a uniform local scale, so the default 200 sets x, y and z of the
    /// spawned model to 200.
    /// </summary>
    [Header("模型大小")] public float ModelScale = 200f;

    public Transform ModelParent;
    public Transform CardParent;
    /// <summary>
    /// Set by SetData and read by UpdateDescUI, CreateCard and CreateModel, so SetData must have
    /// run before any of them.
    /// </summary>
    private Card curCard;
    public Text Name;
    /// <summary>
    /// Card item prefab loaded in OnLoad; CreateCard clones it, so OnLoad must run before a card is
    /// created.
    /// </summary>
    private GameObject _item;
    public GameObject Root;
    /// <summary>
    /// Pool owned by this panel; LoadModelById returns the previous model to it before spawning the
    /// next one.
    /// </summary>
    private CharacterPool _characterPool = new CharacterPool();
    /// <summary>
    /// Model currently shown; null until LoadModelById spawns one.
    /// </summary>
    private CharacterBase _character;
    public CharacterBase Character
    {
        get { return _character; }
    }

    /// <summary>
    /// curCard is assigned first because the description update and both creation paths read it.
    /// </summary>
    public void SetData(Card card)
    {
        curCard = card;
        UpdateDescUI();
        if (IsModel)
        {
            CreateModel();
        }
        else
        {
            CreateCard();
        }
    }

    /// <summary>
    /// When a model already exists, it is handed back to the pool it came from and a new one is
    /// built from the stored card.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        _item = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
            CreateModel();
        }
    }

    /// <summary>
    /// DescRoot is shown in every case, but the skill preview only appears when
    /// CardUtil.IsPreviewSkill is true for the card and its level; otherwise the preview is hidden
    /// and the method returns before Name is written.
    /// </summary>
    public void UpdateDescUI()
    {
        DescRoot.gameObject.SetActive(true);
        var isPreviewSkill = CardUtil.IsPreviewSkill(curCard.card, curCard.Lv);
        if (!isPreviewSkill)
        {
            if (this.SkillPreviewPanel != null)
            {
                this.SkillPreviewPanel.gameObject.SetActive(false);
            }
            return;
        }

        // The preview panel is created once, parented under DescRoot with unit scale and zero
        // anchored position, and reused by later calls.
        if (this.SkillPreviewPanel == null)
        {
            this.SkillPreviewPanel = Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillPreviewPanel", true, false))
                .GetComponent<SkillPreviewPanel>();
            this.SkillPreviewPanel.transform.SetParent(DescRoot.transform);
            this.SkillPreviewPanel.transform.localScale = Vector3.one;
            (this.SkillPreviewPanel.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }
        this.SkillPreviewPanel.gameObject.SetActive(true);

        this.SkillPreviewPanel.Init(curCard.card, curCard.Lv, curCard, false);

        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, curCard.card.id));
    }

    /// <summary>
    /// 创建卡片
    /// </summary>
    private void CreateCard()
    {
        var item = Instantiate(_item);
        ToolUtils.SetParentAndReset(item.transform, CardParent);
        var cardItem = item.GetComponent<OneCardItem>();
        cardItem.SetData(curCard);
        ModelClip();
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    private void CreateModel()
    {
        // 皮肤显示
        int modelId = 0;
        var skinData = Singleton<ProxyCard>.Instance.GetCardSkinDataById(curCard.card.id);
        if (skinData != null)
        {
            if (skinData.now_card_skin == 0)
            {
                modelId = HeroConfig.FindheroById(curCard.card.id, true).model_id;
            }
            else
            {
                modelId = CardSkinConfig.FindcardskinById((int)(skinData.now_card_skin), false).skin_model;
            }

        }
        else
        {
            modelId = HeroConfig.FindheroById(curCard.card.id, true).model_id;
        }

        LoadModelById(modelId, ModelScale);
        ModelClip();
    }

    /// <summary>
    /// Resets Root to 0.1 scale, zero rotation and the origin before tweening the scale to 1 with
    /// InQuad easing, so each open starts from the same pose.
    /// </summary>
    private void ModelClip()
    {
        Root.transform.localScale = Vector3.one * 0.1f;
        Root.transform.localEulerAngles = Vector3.zero;
        Root.transform.localPosition = Vector3.zero;
        Root.transform.DOScale(1f, DiamondCardEffectTime / 2).SetEase(Ease.InQuad);
    }

    /// <summary>
    /// Close is attached with OnComplete, so the panel stays visible until the shrink has finished.
    /// </summary>
    private void CloseModelClip()
    {
        Root.transform.DOScale(0.1f, DiamondCardEffectTime / 2).SetEase(Ease.InQuad).OnComplete(Close);
    }

    /// <summary>
    /// Clears the card clones and the model first, then hides the panel and sends the broadcast.
    /// </summary>
    public void Close()
    {
        ToolUtils.DestroyChildren(CardParent);

        UnSpwan();

        this.gameObject.SetActive(false);
        Messenger.Broadcast(MSG_OPENCARDBAG.GONO_OPEN_CARDBAG.ToString());
    }

    /// <summary>
    /// The current model is returned to _characterPool before the config lookup result is checked.
    /// A spawned model is moved to the UI_Model layer, parented to ModelParent, placed at the local
    /// origin, its RootTrans turned -180 degrees about Y, and scaled uniformly by modelScale.
    /// </summary>
    public void LoadModelById(int modelId, float modelScale = 1f, float eulerAngle = -25f)
    {
        ResModelConfig.resmodel data = ResModelConfig.FindresmodelById(modelId, false);
        if (_character != null)
        {
            _characterPool.UnSpawn(_character);
        }

        if (data != null)
        {
            CharacterBase model = _characterPool.Spawn(data.model_name) as CharacterBase;
            CharacterUtilData util = new CharacterUtilData();
            util.ModelId = data.id;
            if (model != null)
            {
                ToolUtils.SetLayer(model.gameObject, LayerMask.NameToLayer("UI_Model"));
                model.OnInit(util, _characterPool, false, false, true, true, false, false);
                model.transform.parent = ModelParent;
                model.RootTrans.localEulerAngles = new Vector3(0f, -180f, 0f);
                model.transform.localEulerAngles = Vector3.zero;
                model.transform.localPosition = new Vector3(0f, 0f, 0f);
                model.RootTrans.localEulerAngles = new Vector3(0f, -180f, 0f);
                model.transform.localScale = new Vector3(modelScale, modelScale, modelScale);
                _character = model;
            }
        }
    }

    /// <summary>
    /// Returns the model to the pool it records as its own and then clears that pool.
    /// </summary>
    public void UnSpwan()
    {
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
            _character.Pool.Clear();
        }
    }

    /// <summary>
    /// Closes with the shrink animation, while Close hides the panel at once.
    /// </summary>
    public void Invoke_Close()
    {
        CloseModelClip();
    }
}
