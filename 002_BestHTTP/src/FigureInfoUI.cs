/*
 * Shows a preview popup for one cosmetic reward. Show first clears the previous title object and
 * preview children. Then, depending on the reward kind, it fills the name and description text
 * from config and language tables, spawns a title prefab, and either builds a preview object under
 * _lookmodel or loads a 3D model through UIModelDisplay. Update adds up time from Init onward and
 * shows the click hint once _canClickTime seconds have passed, and Invoke_Close ignores closing
 * until that time is exceeded. On close, the displayed model is released, a figure update is
 * broadcast and the stored callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FigureInfoUI : BaseUI
{
    public Text _name;
    public Text _background;
    public Transform _lookmodel;

    private SummonerFigureConfig.summonerfigure _curChoseData;
    private UIItemBase _lookItem;
    private GameObject _titleObj;
    public UIModelDisplay UIModelDisplay;
    /// <summary>
    /// Seconds elapsed since Init, summed from Time.deltaTime in Update. Both the hint reveal and
    /// the close gate compare this value against _canClickTime.
    /// </summary>
    private float _timing;
    private bool _isPopAchieve;
    private Action Callback;
    public GameObject ClickTips;
    /// <summary>
    /// Latches the hint reveal so that SetActive runs only once per Init rather than every frame.
    /// </summary>
    private bool _setClickTipsEnable;
    /// <summary>
    /// Close-gate delay in seconds. With a deltaTime of 0.016, _timing reaches it after 117 frames
    /// (1.857 / 0.016 is about 116.1).
    /// </summary>
    float _canClickTime = 1.857f;

    public override void Init()
    {
        base.Init();

        this.UIModelDisplay.Init();
        _timing = 0;
        _isPopAchieve = true;
        ClickTips.gameObject.SetActive(false);
        _setClickTipsEnable = false;
    }

    /// <summary>
    /// Loads the 3D preview for the given id and stores action as Callback, replacing any earlier
    /// one. Card-skin rewards load by the id directly. Skin and any other kind first map the id to
    /// a summoner figure config and load that config's model id, so the id must exist in that
    /// table.
    /// </summary>
    public void ShowModleDisplay(int selected, MSG.RewardConTent.REWARDMARK rewardtype = MSG.RewardConTent.REWARDMARK.REWARD_SKIN, Action action = null, CharacterType characterType = CharacterType.Summoner)
    {
        Callback = action;

        switch (rewardtype)
        {
            case MSG.RewardConTent.REWARDMARK.REWARD_CARDSKIN:
                UIModelDisplay.LoadModel(selected, 1f, -16f, CharacterType.Summoner);
                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_SKIN:
            default:
                var figure = SummonerFigureConfig.FindsummonerfigureById(selected, false);
                UIModelDisplay.LoadModelByModelId(figure.model, 1f, -16f, CharacterType.Summoner);
                break;
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();

        UIModelDisplay.OnLoad();
    }

    /// <summary>
    /// Rebuilds the popup for one reward, looking lookid up in the table that matches rewardtype.
    /// When no entry exists, text and preview objects are left unset, but the skin and card-skin
    /// kinds still load a model.
    /// </summary>
    public void Show(MSG.RewardConTent.REWARDMARK rewardtype,int lookid, Action action = null)
    {
        Callback = action;
        // Destroying the old title and clearing _lookmodel first keeps repeated Show calls from
        // stacking titles and previews.
        if (_titleObj != null)
        {
            Destroy(_titleObj.gameObject);
        }
        ToolUtils.DestroyChildren(_lookmodel);

        switch (rewardtype)
        {
            case MSG.RewardConTent.REWARDMARK.REWARD_PEDESTAL:
                UIModelDisplay.gameObject.SetActive(false);

                var pedestal = PedestalConfig.FindpedestalById(lookid, true);
                if (pedestal != null)
                {
                    CreateTitleObj("player_txt_07");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.PedestalConfig, pedestal.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.PedestalConfig, pedestal.id, true));

                    var modelobj = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(string.Format("Prefabs/Pedestal/{0}", pedestal.model), true, false));
                    modelobj.transform.SetParent(_lookmodel);
                    ToolUtils.SetLayer(modelobj, LayerMask.NameToLayer("UI_Model"));
                    // The preview is scaled up by 160, lowered 30 units and tilted -30 degrees on
                    // X. RotateAroundScript is added only if the prefab lacks one, so it is never
                    // attached twice.
                    modelobj.transform.localScale = new Vector3(160, 160, 160);
                    modelobj.transform.localPosition = new Vector3(0, -30, 0);
                    modelobj.transform.localEulerAngles = new Vector3(-30, 0, 0);
                    if (modelobj.GetComponent<RotateAroundScript>() == null)
                    {
                        modelobj.AddComponent<RotateAroundScript>();
                    }
                }
                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_SKIN:
                UIModelDisplay.gameObject.SetActive(true);

                var summonerfigure = SummonerFigureConfig.FindsummonerfigureById(lookid, false);
                if (summonerfigure != null)
                {
                    CreateTitleObj("player_txt_08");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SummonerFigureConfig, summonerfigure.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SummonerFigureConfig, summonerfigure.id, true));
                }
                // This runs even when the figure config is missing, so the model area stays active
                // for this kind.
                ShowModleDisplay(lookid,MSG.RewardConTent.REWARDMARK.REWARD_SKIN);

                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_HEADFRAME:
                UIModelDisplay.gameObject.SetActive(false);

                var avatarborder = AvatarBorderConfig.FindavatarborderById(lookid, false);
                if (avatarborder != null)
                {
                    CreateTitleObj("player_txt_11");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.AvatarBorderConfig, avatarborder.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.AvatarBorderConfig, avatarborder.id, true));

                    HeadFrameItem headitem = ToolUtils.CreateItem<HeadFrameItem>(_lookmodel.gameObject, avatarborder.draw);
                    headitem.transform.localPosition = new Vector3(0, -100, 0);
                }
                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_CARDBACK:
                UIModelDisplay.gameObject.SetActive(false);

                var cardback = CardBackConfig.FindcardbackById(lookid, true);
                if (cardback != null)
                {
                    CreateTitleObj("player_txt_09");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardBackConfig, cardback.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.CardBackConfig, cardback.id, true));

                    // Card backs are instantiated from Prefabs/UI/Item/ plus the configured draw
                    // name. The prefab must carry a CardBackItem, because _lookItem is taken from
                    // that component and cast back to it below.
                    var g_ = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + cardback.draw, true, false);
                    _lookItem = Instantiate(g_).GetComponent<CardBackItem>();
                    ToolUtils.SetParentAndReset(_lookItem.transform, _lookmodel);
                    _lookItem.transform.localPosition = new Vector3(0, -100, 0);
                    (_lookItem as CardBackItem).HideName(false);
                }
                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_CARDSKIN:
                UIModelDisplay.gameObject.SetActive(true);

                RENMERIODebuger.Log("lookid: " + lookid);
                ItemConfig.item item = ItemConfig.FinditemById(lookid, false);
                if (item != null)
                {
                    CreateTitleObj("player_txt_10");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, item.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, item.id, true));
                    // The localized description set just above is overwritten by the item's raw
                    // desc field, so card skins end up showing item.desc.
                    _background.gameObject.SetActive(true);
                    _background.text = item.desc;
                }
                ShowModleDisplay(lookid, MSG.RewardConTent.REWARDMARK.REWARD_CARDSKIN, null, CharacterType.Hero);
                break;
            case MSG.RewardConTent.REWARDMARK.REWARD_ARTIFACT:
                UIModelDisplay.gameObject.SetActive(false);

                var mcc = MagicContainerConfig.FindmagiccontainerById(lookid, true);
                if (mcc != null)
                {
                    CreateTitleObj("txt_get_08");
                    _name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.MagicContainerConfig, mcc.id));
                    _background.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.MagicContainerConfig, mcc.id, true));

                    // Artifacts resolve their model name through ResModelConfig using model_self
                    // and load it from Prefabs/Character. They are placed like pedestals but 250
                    // units lower instead of 30.
                    var mcc_res = ResModelConfig.FindresmodelById(mcc.model_self, true);
                    var modelobj = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(string.Format("Prefabs/Character/{0}", mcc_res.model_name), true, false));
                    modelobj.transform.SetParent(_lookmodel);
                    ToolUtils.SetLayer(modelobj, LayerMask.NameToLayer("UI_Model"));
                    modelobj.transform.localScale = new Vector3(160, 160, 160);
                    modelobj.transform.localPosition = new Vector3(0, -250, 0);
                    modelobj.transform.localEulerAngles = new Vector3(-30, 0, 0);
                    if (modelobj.GetComponent<RotateAroundScript>() == null)
                    {
                        modelobj.AddComponent<RotateAroundScript>();
                    }
                }
                break;
            // Props get no text and no preview. The old title and children were already cleared at
            // the top of Show.
            case MSG.RewardConTent.REWARDMARK.REWARD_PROP:

                break;
        }
    }

    /// <summary>
    /// Closing is refused while _timing is at or below _canClickTime. For example, a call at 1.5
    /// seconds returns without effect.
    /// </summary>
    public override void Invoke_Close()
    {
        if (_timing <= _canClickTime)
        {
            return;
        }

        // Order on close: base close, model unspawn, broadcast, then the callback last.
        base.Invoke_Close();
        UIModelDisplay.UnSpawn();
        Messenger.Broadcast(Define.Update_Buy_Figure_Notify.ToString());
        if (Callback != null)
            Callback();
    }

    public override void Update()
    {
        base.Update();

        // Update keeps running after the threshold; SetClickTipsEnable returns early after its
        // first call.
        _timing += Time.deltaTime;
        if (_timing >= _canClickTime)
        {
            SetClickTipsEnable();
        }
    }

    /// <summary>
    /// Loads the title prefab by name from the UI Figure folder, replaces _titleObj with a fresh
    /// instance and pins it to a fixed spot under Root. Show destroys this instance on its next
    /// call.
    /// </summary>
    public void CreateTitleObj(string name)
    {
        _titleObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/" + ResourceType.UI + "/Figure/" + name);
        _titleObj = Instantiate(_titleObj);
        _titleObj.transform.parent = Root.transform;
        _titleObj.transform.localPosition = new Vector3(-374, 252f,0f);
        _titleObj.transform.localScale = Vector3.one;
        
    }

    private void SetClickTipsEnable()
    {
        if (_setClickTipsEnable)
        {
            return;
        }
        ClickTips.gameObject.SetActive(true);
        _setClickTipsEnable = true;
    }
}
