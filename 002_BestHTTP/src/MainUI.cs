/*
 * Drives the main lobby screen: it wires up its child panels, shows the player's summoner and
 * artifact models, the current stage label and several red-dot hints, and routes button presses to
 * other UIs or to server requests. AddListener and ReleaseListner subscribe and unsubscribe the
 * same message handlers, and the handlers must stay paired so none is left attached. Init must run
 * after OnLoad, because OnLoad creates the character pool that LoadSummoner and LoadArtifact spawn
 * from. Sync and figure-change messages reload both models. The summoner's box collider is turned
 * on only while this UI is the current one and no tooltip is open.
 */
using System;
using DG.Tweening;
using MSG;
using UnityEngine;
using UnityEngine.UI;


public class MainUI : BaseUI
{

    public MainUpPanel MainUpPanel;

    public MainBottomPanel MainBottomPanel;

    public MainTestPanel MainTestPanel;

    public NoticePanel NoticePanel;

    public ReconnectPanel ReconnectPanel;

    /// <summary>
    /// 跳转商城界面
    /// </summary>
    [Header("跳转商城界面")]
    public string GoToShop = "ShopUI~1";

    /// <summary>
    /// 点券跳转界面
    /// </summary>
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";

    [Header("交易所红点")]
    public GameObject FreeMarkHintObj;

    public ActivityPageView ActivityPageView;

    public ReadPoint Activity_redPoint;

    public Transform MagicContainParent;

    [Header("动态红点")]
    public ReadPoint Dynamic_redPoint;

    /// <summary>
    /// Summoner model currently shown; the summoner's box collider is switched on and off by
    /// tooltip and UI-stack changes.
    /// </summary>
    private CharacterBase _character;


    /// <summary>
    /// Artifact model shown next to the summoner, spawned from the same pool.
    /// </summary>
    private CharacterBase _artifact;

    public Text StageLv;

    public Text StageName;

    private CharacterPool _characterPool;

    public PanelEffect TotalPanelEffect;

    /// <summary>
    /// The player's skin as read from the login player data at Init.
    /// </summary>
    private string _oldSkin;

    public CharacterBase Character
    {
        get { return _character; }
    }

    /// <summary>
    /// Resource model id of the summoner now shown; LoadSummoner returns the existing model
    /// unchanged when the new skin maps to this same id.
    /// </summary>
    private int _modelId;

    /// <summary>
    /// Each subscription here must have a matching removal in ReleaseListner that uses the same
    /// message name and handler.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        ReconnectPanel.AddListener();
        MainUpPanel.AddListener();
        MainBottomPanel.AddListener();
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), SUCCESS_CHANGE_FIGURE_Notify);
        Messenger.AddListener(MSG_UI.ON_SYNC_CHAR.ToString(), OnSyncChar);
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_ACTIVITY.ToString(), ACTIVITY_LIST_Notify);
        Messenger.AddListener(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString(), OnUIOpenTooltip);
        Messenger.AddListener(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString(), OnUICloseTooltip);
        Messenger.AddListener(MSG_UI.MSG_UI_UPDATE_STAGE_DATA.ToString(), OnUpdateStage);
        NoticePanel.AddListener();
    }

    public override void ReleaseListner()
    {

        base.ReleaseListner();
        ReconnectPanel.ReleaseListener();
        MainUpPanel.ReleaseListener();
        MainBottomPanel.ReleaseListener();
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), SUCCESS_CHANGE_FIGURE_Notify);
        Messenger.RemoveListener(MSG_UI.ON_SYNC_CHAR.ToString(), OnSyncChar);
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_ACTIVITY.ToString(), ACTIVITY_LIST_Notify);
        Messenger.RemoveListener(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString(), OnUIOpenTooltip);
        Messenger.RemoveListener(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString(), OnUICloseTooltip);
        Messenger.RemoveListener(MSG_UI.MSG_UI_UPDATE_STAGE_DATA.ToString(), OnUpdateStage);
        NoticePanel.ReleaseListener();

    }
    
    public override void Init()
    {
        base.Init();
        // Resetting the id keeps LoadSummoner from returning the summoner that is handed back to
        // the pool just below; with the id at 0 a new instance is always spawned.
        _modelId = 0;
        ReconnectPanel.Init();
        MainUpPanel.Init();
        MainUpPanel.SetManager(this);

        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
        }
        if (_artifact != null)
        {
            _artifact.Pool.UnSpawn(_artifact);
        }
        MainBottomPanel.Init();

        // Puts the panel effect root back at the local origin before the models are loaded.
        this.TotalPanelEffect.Trans.transform.localPosition = new Vector3(0f, 0f, 0f);

        _character = LoadSummoner();

        _artifact = LoadArtifact();

        DBPlayerData dbPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        _oldSkin = dbPlayerData.player_skin;
        UpdateUI();

        // The free market hint is set only here, at Init; the store buttons later hide it but do
        // not show it again.
        _FreeMarketTip();

        VersionClientManager.Instance.ReqClinetBaseVersion();

        NoticePanel.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        ReconnectPanel.OnLoad();
        MainBottomPanel.OnLoad();
        // The pool is created on load, so Init and the sync handlers can spawn models from it.
        _characterPool = new CharacterPool();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        MainUpPanel.UpdateUI();

        MainBottomPanel.UpdateUI();

        // Stage text is refreshed together with the rest of the screen, as well as on its own
        // update message.
        OnUpdateStage();

        if (Activity_redPoint != null)
        {
            // Id 0 together with the AllActivity type makes the red dot follow every activity
            // rather than a single one.
            Activity_redPoint.SetId(0);
            Activity_redPoint.SetReadStateType(ReadStateType.AllActivity);
        }

        Singleton<ProxyDynamic>.Instance.firstloginRedlist();
        if (Dynamic_redPoint != null)
        {
            Dynamic_redPoint.SetId(0);
            Dynamic_redPoint.SetReadStateType(ReadStateType.DynamicComment);
        }

        Singleton<ProxyChat>.Instance.GetPHPChatDatas();
    }

    /// <summary>
    /// Each model is handed back to its pool before that pool is cleared.
    /// </summary>
    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);

        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
        }

        if (_character != null)
        {
            _character.Pool.Clear();
        }

        if (_artifact != null)
        {
            _artifact.Pool.UnSpawn(_artifact);
        }

        if (_artifact != null)
        {
            _artifact.Pool.Clear();
        }
    }

    public override void OnUIClose(BaseUI baseUI)
    {
        base.OnUIClose(baseUI);
        UpdateBoxCollider();
    }

    public override void OnUIOpen(BaseUI baseUI)
    {
        base.OnUIOpen(baseUI);
        UpdateBoxCollider();
    }

    /// <summary>
    /// While a tooltip is open the summoner stops taking touches; closing the tooltip turns the
    /// collider back on only if this UI is still the current one.
    /// </summary>
    private void OnUIOpenTooltip()
    {
        if (_character != null)
        {
            _character.BoxCollider.enabled = false;
        }
    }

    private void OnUICloseTooltip()
    {
        UpdateBoxCollider();
    }

    private void OnUpdateStage()
    {
        // Both labels are cleared first, so they stay blank when there is no current stage level
        // or its stage cannot be found.
        StageLv.text = string.Empty;
        StageName.text = string.Empty;

        StageLevel stageLevel = Singleton<ProxyStage>.Instance.GetCurStageLv(0);
        if (stageLevel != null)
        {
            int battleId = stageLevel.Config.battle_id;
            Stage stage = Singleton<ProxyStage>.Instance.GetStage(battleId);
            if (stage != null)
            {
                // The label combines the stage's index and the level's index, both looked up
                // through the level's configured battle id.
                StageLv.text = TextUtil.NumFormat3(stage.Index, stageLevel.Index);
                StageName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleStageConfig, stageLevel.Config.id));
            }
        }
    }

    /// <summary>
    /// 更新角色碰撞器
    /// </summary>
    private void UpdateBoxCollider()
    {
        // The model can be touched only while this UI is on top; opening or closing another UI
        // calls this again.
        bool isVisible = Singleton<UIManager>.Instance.IsCurrentUI(this);
        if (_character != null)
        {
            _character.BoxCollider.enabled = isVisible;
        }
    }

    //打开牌组界面
    public void Invoke_DecksEdit()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.CardEntranceUI);
    }

    //打开竞技界面
    public void Invoke_TournamentUI()
    {
        // Once system 10000 has been played this opens the tournament; before that the player is
        // sent to card group setup. MainUpPanel uses the same check to show its card group tip.
        if (Singleton<SystemManager>.Instance.HasPlayedSystem(10000))
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.TournamentUI);
        }
        else
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.CardGroupInitUI);

        }
    }

    //打开闯关界面
    public void Invoke_OpenStageUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.StageUI);

        msg_IntValue msg = new msg_IntValue();
        msg._value = 0;
        // Opening the stage UI also asks the game server for the trial list, sending a value of 0.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TRIAL_LIST_REQ, msg, GameSocketType.GameServer);
    }

    //打开商城界面
    public void Invoke_ShopUI()
    {
        //跳转剧情配置的ID
        if (GameConfig.Instance.Test_PoltId > -1)
        {
            Singleton<PoltManager>.Instance.Play(GameConfig.Instance.Test_PoltId, null);
        }
        else
        {
            GoTo(GoToShop);
        }
    }
    //打开邮箱
    public void Invoke_EmailUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.EmailUI);
    }

    //打开聊天界面
    public void Invoke_ChatUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ChatUI);
    }


    //打开道具界面
    public void Invoke_PropUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.PropUI);
    }

    /// <summary>
    /// 打开交易所界面
    /// </summary>
    public void Invoke_PersonalStore()
    {
        DBPlayerData dbPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        // The player id string is parsed into an int for the card shop list request; an id that is
        // not numeric makes int.Parse throw.
        Singleton<ProxyStore>.Instance.MSG_CARD_SHOP_LIST_REQ(int.Parse(dbPlayerData.player_id));
        // Opening the exchange hides its red-dot hint.
        FreeMarkHintObj.gameObject.SetActive(false);
        Singleton<UIManager>.Instance.OpenUI(UIType.PersonalStoreUI);

    }

    //打开任务界面
    public void Invoke_Task()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.TaskUI);
    }

    //打开团队协战界面
    public void Invoke_TeamUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.TeamUI);
    }

    //打开竞技场界面
    public void Invoke_Arena()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ArenaUI);
    }

    //跳转打开点券界面
    public void Invoke_Coupon()
    {
        GoTo(GoToCoupon);
    }

    //打开活动
    public void Invoke_Activity()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ActivityUI);
    }

    CharacterBase LoadSummoner()
    {
        // Without synced character data there is no skin to look up, so no model is created.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
        {
            return null;
        }
        CharacterBase retCharacter = null;
        DBPlayerData data = Singleton<ProxyLogin>.Instance.GetDbPlayerData();

        SummonerFigureConfig.summonerfigure skinConfig = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin, true);

        // An unknown skin id falls back to the first entry that the figure config dictionary
        // returns.
        if (skinConfig == null)
        {
            var dict = SummonerFigureConfig.GetDict();
            foreach (var id in dict.Keys)
            {
                skinConfig = dict[id];
                break;
            }
        }

        ResModelConfig.resmodel resModel = ResModelConfig.FindresmodelById(skinConfig.model);

        if (resModel != null)
        {

            // The same model is already on screen, so nothing is spawned again.
            if (_modelId == resModel.id)
            {
                return _character;
            }

            if (_character != null)
            {
                _character.Pool.UnSpawn(_character);
            }

            // The spawned object is cast to CharacterBase; if the cast yields null, the method
            // still returns null and still records the model id.
            CharacterBase character = _characterPool.Spawn(resModel.model_name) as CharacterBase;

            CharacterUtilData character_data = new CharacterUtilData();
            character_data.ModelId = resModel.id;

            if (character != null)
            {
                character.OnInit(character_data, _characterPool, false);
                TouchRotate rotate = character.gameObject.GetComponent<TouchRotate>();
                // Pooled objects can come back already carrying these components, so they are
                // added only when missing.
                if (rotate == null) rotate = character.gameObject.AddComponent<TouchRotate>();

                TouchCharacter touchCharacter = character.gameObject.GetComponent<TouchCharacter>();
                if (touchCharacter == null) touchCharacter = character.gameObject.AddComponent<TouchCharacter>();

                rotate.Init(character.RootTrans, true);
                character.transform.localScale = GameConfig.Instance.Main_RoleScale;
                // Turning the root 180 degrees on Y makes the model face the camera; TouchRotate
                // is initialised on the same root.
                character.RootTrans.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));

                retCharacter = character;

                touchCharacter.Init();
                if (SceneOneShadowProjector.Instance != null)
                {
                    SceneOneShadowProjector.Instance.SetObj(character.transform);
                }

            }

            _modelId = resModel.id;
        }
        return retCharacter;
    }

    /// <summary>
    /// Unlike the summoner there is no model id check, so each call hands back the current artifact
    /// and spawns a new one.
    /// </summary>
    CharacterBase LoadArtifact()
    {
        if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
        {
            return null;
        }

        CharacterBase retCharacter = null;
        MagicContainerConfig.magiccontainer magicConfig = MagicContainerConfig.FindmagiccontainerById(Singleton<ProxyUser>.Instance.SyncCharMsg.artifact, true);

        // An unknown artifact id falls back to the first entry of the magic container dictionary.
        if (magicConfig == null)
        {
            var dict = MagicContainerConfig.GetDict();
            foreach (var id in dict.Keys)
            {
                magicConfig = dict[id];
                break;
            }
        }

        ResModelConfig.resmodel resModel = ResModelConfig.FindresmodelById(magicConfig.model_self);

        if (resModel != null)
        {
            if (_artifact != null)
            {
                _artifact.Pool.UnSpawn(_artifact);
            }

            CharacterBase character = _characterPool.Spawn(resModel.model_name) as CharacterBase;

            CharacterUtilData character_data = new CharacterUtilData();
            character_data.ModelId = resModel.id;

            if (character != null)
            {
                character.OnInit(character_data, _characterPool, false);

                character.transform.localScale = GameConfig.Instance.Main_ArtifactScale;
                character.RootTrans.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                // Scale and position both come from GameConfig, which places the artifact apart
                // from the summoner.
                character.transform.localPosition = GameConfig.Instance.Main_ArtifactPos;

                retCharacter = character;
            }
        }
        return retCharacter;
    }
    //召唤师更换
    private void SUCCESS_CHANGE_FIGURE_Notify(int select)
    {
        _character = LoadSummoner();
        _artifact = LoadArtifact();
    }

    private void ACTIVITY_LIST_Notify()
    {
        if (ActivityPageView != null)
        {
            this.ActivityPageView.Init();
        }
    }

    /// <summary>
    /// Character sync reloads both models and then redraws the whole screen.
    /// </summary>
    private void OnSyncChar()
    {
        _character = LoadSummoner();
        _artifact = LoadArtifact();
        UpdateUI();
    }

    //个人资料
    public void Invoke_PersonalDataUI()
    {
        PersonnalDataUI.Open();
    }

    //打开商店界面
    public void Invoke_OpenShopUI()
    {
        //跳转剧情配置的ID
        if (GameConfig.Instance.Test_PoltId > -1)
        {
            Singleton<PoltManager>.Instance.Play(GameConfig.Instance.Test_PoltId, null);
        }
        else
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.ShopInUI);
            FreeMarkHintObj.gameObject.SetActive(false);
        }
    }

    //打开设置界面
    public void Invoke_OpenSetUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.SetUI);
    }

    public void Invoke_LiveUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.LiveUI);
    }

    private void _FreeMarketTip()
    {
        // The hint shows only when the store reports an expiry and the saved StoreState is not 2;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a missing key still allows the hint.
        FreeMarkHintObj.gameObject.SetActive(Singleton<ProxyStore>.Instance.IsExpiryTip() && PlayerPrefs.GetInt("StoreState") != 2);
    }

    public void Invoke_OpenAchievementUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.AchievementUI);
    }

    public override void RefreshCanvas()
    {
        base.RefreshCanvas();
        // Passing true also finds inactive models, so every CharacterBase below this UI is moved
        // to the UI_Model layer.
        CharacterBase[] rotateBases = gameObject.GetComponentsInChildren<CharacterBase>(true);
        if (rotateBases != null && rotateBases.Length > 0)
        {
            foreach (var rotateBase in rotateBases)
            {
                ToolUtils.SetLayer(rotateBase.gameObject, LayerMask.NameToLayer("UI_Model"));
            }
        }

        // The rolling notice data is sent on only while this UI is the one on top.
        if (Singleton<UIManager>.Instance.IsCurrentUI(this))
        {
            Singleton<NoticeRollController>.Instance.DisseminationData();
        }

        MainUpPanel.UpdateLuckDrawState();
    }

    public void Invoke_LuckDrawUI()
    {
        LuckDrawUI.Open(1050);
    }
}
