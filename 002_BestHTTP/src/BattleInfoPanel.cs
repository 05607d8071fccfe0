/*
 * Shows one player's battle status: summoner portrait and name, health bar, rank icon, current/max
 * cost, deck and swap counts, and field energy slots. SetData binds the panel to a player id; it
 * resolves that player's camp from the battle-begin message, caches the per-player UI data and
 * summoner, fills head and frame from the start-battle message, then redraws everything through
 * UpdateUI. Messenger events registered in AddListener then refresh single parts: health on
 * summoner property changes for the same camp, everything on round start, and cost or counts on
 * info updates filtered by player id. The child BattleVirtualCardHerpPanel is initialized,
 * subscribed, bound and refreshed alongside this panel.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using NorlaLix;
using TMPro;
using MSG;
using UnityEngine;

public class BattleInfoPanel : UISinglePanel
{
    /// <summary>
    /// 改变UI位置和场景的脚本
    /// </summary>
    public ChangeUIToSceneScript ChangeUIToSceneScript;

    /// <summary>
    /// 头像Image
    /// </summary>
    public Image HeadImg;
    /// <summary>
    /// HeadAndFrameItem
    /// </summary>
    public HeadAndFrameItem HeadAndFrameItem;
    /// <summary>
    /// 血量滑动条
    /// </summary>
    public ImageFillItem HealthSlider;
    /// <summary>
    /// 名字
    /// </summary>
    public Text NameTxt;
    /// <summary>
    /// 召唤师段位图标
    /// </summary>
    public Image RankIcon;
    /// <summary>
    /// 召唤师能量
    /// </summary>
    public TextMeshProUGUI CostLbl;
    /// <summary>
    /// 战斗过程获取的能量根节点
    /// </summary>
    public GameObject EnergyByFieldRoot;
    /// <summary>
    /// 战斗过程获取的能量背景
    /// </summary>
    public List<GameObject> GetEnergyByFieldBac;
    /// <summary>
    /// 战斗过程获取的能
    /// </summary>
    public List<GameObject> GetEnergyByFields;
    /// <summary>
    /// 牌库剩余的卡片
    /// </summary>
    public TextMeshProUGUI RemindCardsCountTxt;
    /// <summary>
    /// 互换红桃的牌数
    /// </summary>
    public TextMeshProUGUI MuChangCount;
    /// <summary>
    /// BattleVirtualCardHerpPanel
    /// </summary>
    public BattleVirtualCardHerpPanel BattleVirtualCardHerpPanel;
    /// <summary>
    /// 说明
    /// </summary>
    public SkillDescPanel SkillDescPanel;

    /// <summary>
    /// Set by SetData; OnUpdateInfo ignores any event whose player id differs from this.
    /// </summary>
    private uint _playerId;       //玩家id
    /// <summary>
    /// Camp of the bound player, found by SetData; used to match summoner property events and to
    /// look up the field energy character.
    /// </summary>
    private uint _groupId;        //阵营
    private BattleUIData _battleUIData;
    private CharacterBase _summoner;  //召唤师
    private float _oldHealth;
    /// <summary>
    /// Figure config chosen by the player's skin in SetData; UpdateUI builds the portrait path from
    /// its ico.
    /// </summary>
    private SummonerFigureConfig.summonerfigure _summonerFigure;
    /// <summary>
    /// Field energy item count from the latest UpdateBattleFieldEnerges; reset to 0 at the start of
    /// every call.
    /// </summary>
    private int _temp;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _oldHealth = -1;

        // Counts the map grids of type Energe; with 3 such grids and 5 backgrounds, the first 3
        // backgrounds are shown and the last 2 hidden.
        int count = 0;
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids.Count; i++)
        {
            if (Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids[i].GridType == GridType.Energe)
            {
                count++;
            }
        }
        for (int i = 0; i < GetEnergyByFieldBac.Count; i++)
        {
            if (i < count)
            {
                GetEnergyByFieldBac[i].gameObject.SetActive(true);
            }
            else
            {
                GetEnergyByFieldBac[i].gameObject.SetActive(false);
            }

            // The root's visibility is set inside the loop, so when GetEnergyByFieldBac is empty
            // the root keeps whatever state it had.
            if (count == 0)
            {
                EnergyByFieldRoot.gameObject.SetActive(false);
            }
            else
            {
                EnergyByFieldRoot.gameObject.SetActive(true);
            }
        }

        BattleVirtualCardHerpPanel.Init();

    }

    public override void AddListener()
    {
        base.AddListener();
        // Each subscription here has a matching RemoveListener in ReleaseListener with the same
        // key and handler, so the handlers detach again.
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_ON_CHARACTER_PROPERTY_UPDATE.ToString(), OnUpdateCharacterProperty);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);
        Messenger.AddListener<BattleInfoType, uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), OnUpdateInfo);
        Messenger.AddListener(MSG_UI.MSG_UI_UPDATE_FEI_DISPLAY.ToString(), OnUpdateFeiDisplay);
        BattleVirtualCardHerpPanel.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_ON_CHARACTER_PROPERTY_UPDATE.ToString(), OnUpdateCharacterProperty);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);
        Messenger.RemoveListener<BattleInfoType, uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), OnUpdateInfo);
        Messenger.RemoveListener(MSG_UI.MSG_UI_UPDATE_FEI_DISPLAY.ToString(), OnUpdateFeiDisplay);
        BattleVirtualCardHerpPanel.ReleaseListener();
    }

    /// <summary>
    /// Shows the skill description of the card named in the message at its card level; does nothing
    /// when SkillDescPanel is not assigned.
    /// </summary>
    public void SummonHero(ActionCallResMsg msg)
    {
        if (SkillDescPanel)
        {
            SkillDescPanel.Init(CardConfig.FindcardById((int)msg.card_id, false), (int)msg.card_lv, null);
            SkillDescPanel.SetTitle(true);
            SkillDescPanel.gameObject.SetActive(true);
            SkillDescPanel.Appear();
        }
    }

    /// <summary>
    /// Hides the scene UI object together with this panel; OnEnable shows it again.
    /// </summary>
    private void OnDisable()
    {
        if (ChangeUIToSceneScript != null)
        {
            ChangeUIToSceneScript.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (ChangeUIToSceneScript != null)
        {
            ChangeUIToSceneScript.gameObject.SetActive(true);
        }
    }

    public void SetData(uint playerId)
    {
        _playerId = playerId;
        // Takes the camp id of the first entry with a matching player id; if none matches,
        // _groupId keeps its previous value.
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas[i].player_id == _playerId)
            {
                _groupId = Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas[i].camp_id;
                break;
            }
        }
        _battleUIData = Singleton<ProxyBattle>.Instance.BattleUIDatas[playerId];
        _summoner = Singleton<BattleManager>.Instance.SceneCharacterControl.GetSummoner(_playerId);
        // Finds this player's side in the start-battle message to pick the skin figure and to set
        // head and frame ids, keyed by the player id as text.
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == _playerId)
            {
                int tempSkin = (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin;
                _summonerFigure = SummonerFigureConfig.FindsummonerfigureById(tempSkin, false);
                HeadAndFrameItem.SetData((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_head,
                    (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].head_frame, _playerId.ToString());
                break;
            }
        }

        BattleVirtualCardHerpPanel.SetData(playerId);
        UpdateUI();
        // Passes true only when this panel shows the local player.
        ChangeUIToSceneScript.Change(playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? true : false);
    }

    /// <summary>
    /// Full redraw: cost, portrait, name, rank, health, deck count, swap count, field energy, then
    /// the child panel.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        _updateCostDisplay();
        HeadImg.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + _summonerFigure.ico + "_2");
        HeadImg.SetNativeSize();
        NameTxt.text = Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].PlayerName.ToString();
        // The rank icon is shown only in Match or Arena battles.
        bool matchType = Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Match || 
            Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Arena;
        if (RankIcon != null)
        {
            RankIcon.gameObject.SetActive(matchType);
            // The image stays disabled unless the player's vs data yields a tournament config from
            // its match_group, so no icon is drawn without a rank.
            if (RankIcon.gameObject.activeInHierarchy)
            {
                RankIcon.enabled = false;
                PlayerVSData _vsData = Singleton<ProxyRoom>.Instance.GetVsData(_playerId);
                TournamentConfig.tournament _tournamentCfg = _vsData == null ? null : TournamentConfig.FindtournamentById((int)_vsData.match_group, false);
                if (_tournamentCfg != null)
                {
                    RankIcon.enabled = true;
                    RankIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" +_tournamentCfg.rankType);
                }
            }
        }
        UpdateHealthSlider();
        _updateRemindCardCount();
        _updateMuChangCount();
        UpdateBattleFieldEnerges();
        BattleVirtualCardHerpPanel.UpdateUI();
    }

    /// <summary>
    /// 更新费用
    /// </summary>
    void _updateCostDisplay()
    {
        // Formats cost as current over max, e.g. 3 of 10 shows "3/10".
        CostLbl.text = _battleUIData.CurCost.ToString() + "/" + _battleUIData.MaxCost.ToString();
    }
    /// <summary>
    /// 更新牌库的牌counts
    /// </summary>
    void _updateRemindCardCount()
    {
        RemindCardsCountTxt.text = Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].RemindCardCount.ToString();
    }
    /// <summary>
    /// 更新互换红桃的牌数
    /// </summary>
    void _updateMuChangCount()
    {
        MuChangCount.text = Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].MuChangCount.ToString();
    }
    /// <summary>
    /// 更新召唤师血量
    /// </summary>
    private void UpdateHealthSlider()
    {
        // Health bar is rebuilt with an empty label, current health, a minimum of 0 and max
        // health; with no summoner the bar is left as it was.
        if (_summoner != null)
        {
            HealthSlider.Init(string.Empty, _summoner.CharacterUtilData.CurHealth, 0.0f, _summoner.CharacterUtilData.MaxHelth);
            _oldHealth = _summoner.CharacterUtilData.CurHealth;
        }
    }

    /// <summary>
    /// 更新战场能
    /// </summary>
    private void UpdateBattleFieldEnerges()
    {
        // Looks up the field energy character for this camp; if there is none, it returns early
        // and the slots keep their old state.
        _temp = 0;
        CharacterBase summoner = Singleton<BattleManager>.Instance.SceneCharacterControl.GetFeiShowCharacter(_groupId);
        if (summoner == null) { return; }
        // Without BattleFeiSummonerLogic the count stays 0, so all slots are hidden; with 2 items
        // and 4 slots the first 2 are shown.
        if (summoner.BattleFeiSummonerLogic != null)
        {
            _temp = summoner.BattleFeiSummonerLogic.GetBattleFeiItemCount();
        }
        for (int i = 0; i < GetEnergyByFields.Count; i++)
        {
            if (i < _temp)
            {
                GetEnergyByFields[i].gameObject.SetActive(true);
            }
            else
            {
                GetEnergyByFields[i].gameObject.SetActive(false);
            }
        }
    }
    #region Messenger Method
    /// <summary>
    /// 角色属性更新
    /// </summary>
    private void OnUpdateCharacterProperty(CharacterBase character)
    {
        // Reacts only to the summoner of this panel's camp, ignoring other characters and the
        // other camp.
        if (character.CharacterUtilData.CharacterType == CharacterType.Summoner && character.CharacterUtilData.GroupId == _groupId)
        {
            UpdateHealthSlider();
        }
    }
    /// <summary>
    /// 回合开始
    /// </summary>
    private void OnRoundBegin(bool reConnect)
    {
        // The reconnect flag is ignored; every round start triggers a full redraw.
        UpdateUI();
    }

    /// <summary>
    /// 显示的信息更新
    /// </summary>
    private void OnUpdateInfo(BattleInfoType costInfoType, uint playerId)
    {
        // Routes the info type to the matching refresher; types not listed here are ignored.
        if (_playerId == playerId)
        {
            if (costInfoType == BattleInfoType.CurCost)
            {
                _updateCostDisplay();
            }
            else if (costInfoType == BattleInfoType.BattleFieldAddCost)
            {
                UpdateBattleFieldEnerges();
                _updateCostDisplay();
            }
            else if (costInfoType == BattleInfoType.SkillAddCost)
            {
                UpdateBattleFieldEnerges();
                _updateCostDisplay();
            }
            else if (costInfoType == BattleInfoType.MaxCost)
            {
                _updateCostDisplay();
            }
            else if (costInfoType == BattleInfoType.RemindCardCount)
            {
                _updateRemindCardCount();
            }
            else if (costInfoType == BattleInfoType.MuChangCount)
            {
                _updateMuChangCount();
            }
            else if (costInfoType == BattleInfoType.HandCardCound)
            {
                BattleVirtualCardHerpPanel.UpdateUI();
            }
        }
    }
    
    /// <summary>
    /// 更新战场
    /// </summary>
    private void OnUpdateFeiDisplay()
    {
        UpdateBattleFieldEnerges();
    }
    #endregion

    /// <summary>
    /// Before the round has begun this shows a small tooltip and returns; otherwise it toggles the
    /// face selection panel on the owning BattleUI.
    /// </summary>
    public void Invoke_OpenFacePanel()
    {
        if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.PreBattleCard, null);
            return;
        }
        (_baseUI as BattleUI).BattleSelectFacePanel.ChangePanel();
    }

    /// <summary>
    /// Recycles the scene UI script when this panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        ChangeUIToSceneScript.Recycle();
    }
}
