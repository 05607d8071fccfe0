/*
 * Study-stage screen built on the first stage of type Study. It shows that stage's levels as
 * StageStudyLevelItem toggles, plus a progress tip, one reward chest, a battle button and a return
 * button. Two copies of the hand effect point at the battle button and the chest. When a level
 * item broadcasts its selection, OnSelected shows the battle-button effect, and reward messages
 * rebuild the chest. Battle and award clicks send requests to ProxyStage for the toggled level or
 * the stage.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageStudyUI : BaseUI
{
    [Header("宝箱父节点")]
    public GameObject ChestItemParent;

    [Header("战斗按钮")]
    public GameObject BattleBtnObj;

    public GameObject TipObj;

    public Text Tips;

    public GameObject ReturnBtn;

    private ChestItem _chestItem;

    private Stage _studyStage;

    private StageStudyLevelItem[] levelItems;

    private GameObject fxObj1;

    private GameObject fxObj2;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(MSG_STAGE.MSG_STAGE_SELECT_LEVEL.ToString(), OnSelected);
        Messenger.AddListener(MSG_STAGE.MSG_STAGE_REWARD.ToString(), _UpdateChestItem);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<int>(MSG_STAGE.MSG_STAGE_SELECT_LEVEL.ToString(), OnSelected);
        Messenger.RemoveListener(MSG_STAGE.MSG_STAGE_REWARD.ToString(), _UpdateChestItem);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Passing true includes inactive items, so items hidden by an earlier UpdateUI are still
        // found.
        levelItems = base.transform.GetComponentsInChildren<StageStudyLevelItem>(true);
        GameObject original = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_UI_icon_hand_loop", true, false);
        // fxObj1 marks the battle button and fxObj2 marks the chest; both start from the same
        // prefab.
        fxObj1 = ToolUtils.AddChild(BattleBtnObj, original);
        fxObj2 = ToolUtils.AddChild(ChestItemParent, original);
    }

    public override void Init()
    {
        base.Init();
        var stages = Singleton<ProxyStage>.Instance.GetStages(1, Define.StageType.Study);
        // _studyStage stays null when no study stage exists, and every method below checks for
        // that except OnSelected.
        _studyStage = (stages.Count > 0) ? stages[0] : null;
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        if (_studyStage != null)
        {
            var levels = _studyStage.GetStageLevels();
            // Items beyond the level count are hidden. With five items and three levels, items 0
            // to 2 get data and items 3 and 4 are hidden; levels beyond the item count are not
            // shown.
            for (int i = 0, length = levelItems.Length; i < length; i++)
            {
                bool flag = i < levels.Count;
                levelItems[i].gameObject.SetActive(flag);
                if (flag)
                {
                    // SetData on an item ends with its toggle handler, which can broadcast the
                    // selection back to OnSelected.
                    levelItems[i].SetData(levels[i]);
                }
            }
        }
        _UpdateTips();
        _UpdateChestItem();
        UpdateReturnBtnDisplay();
    }

    private void _UpdateTips()
    {
        // The tip is hidden while a passed stage still has its reward unclaimed, and when there is no stage.
        if (_studyStage == null)
        {
            TipObj.SetActive(false);
            return;
        }
        var state = _studyStage.Status == StageStatus.Pass && !_studyStage.RewardMask;
        TipObj.SetActive(!state);
        if (TipObj.activeInHierarchy)
        {
            // Shows the passed-level count against the total level count.
            Tips.text = TextUtil.NumFormat1(_studyStage.GetPassCount(), _studyStage.GetStageLevels().Count);
        }
    }

    private void _UpdateChestItem()
    {
        // The effect and the chest are hidden first and shown again only when a stage exists.
        _ResetChestItem();
        if (_studyStage != null)
        {
            // The chest state is None while the stage is not passed, Reward with the hand effect
            // while a passed stage's reward is unclaimed, and Finish once RewardMask is set.
            ChestItem.State state = ChestItem.State.None;
            if (_studyStage.Status == StageStatus.Pass)
            {
                if (!_studyStage.RewardMask)
                {
                    fxObj2.SetActive(true);
                    state = ChestItem.State.Reward;
                }
                else
                {
                    state = ChestItem.State.Finish;
                }
            }
            if (_chestItem == null)
            {
                // The chest is created once and reused; moving it to the first sibling puts it
                // before the effect child, which uGUI then draws on top.
                _chestItem = ToolUtils.CreateItem<ChestItem, ChestItem.State>(ChestItemParent, state, string.Empty);
                _chestItem.transform.SetAsFirstSibling();
            }
            else
            {
                _chestItem.gameObject.SetActive(true);
                _chestItem.SetData(state);
            }
        }
    }

    private void _ResetChestItem()
    {
        fxObj2.SetActive(false);
        if (_chestItem != null)
        {
            _chestItem.gameObject.SetActive(false);
        }
    }

    public void Invoke_Battle()
    {
        StageLevel stage = null;
        // The loop does not stop at the first match, so if several toggles were on, the last one
        // would win.
        for (int i = 0, length = levelItems.Length; i < length; i++)
        {
            if (levelItems[i].Toggle.isOn)
            {
                stage = levelItems[i].Data;
            }
        }
        if (stage != null)
        {
            Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)stage.Config.id, 0u, null);
        }
    }

    private void OnSelected(int stageLvId)
    {
        // The battle effect shows only when the selected level is the stage's current level and
        // the stage is not yet passed.
        fxObj1.SetActive(_studyStage.CurLv == stageLvId && (_studyStage.Status != StageStatus.Pass));
    }

    /// <summary>
    /// An open stage previews its rewards, a passed stage with an unclaimed reward requests it at
    /// index 0, and a claimed one shows a tooltip; other statuses do nothing.
    /// </summary>
    public void Invoke_Award()
    {
        if (_studyStage != null)
        {
            if (_studyStage.Status == StageStatus.Open)
            {
                RewardDetailUI.Create(_studyStage.GetAwardItems(), string.Empty, string.Empty);
            }
            else if (_studyStage.Status == StageStatus.Pass)
            {
                if (!_studyStage.RewardMask)
                {
                    Singleton<ProxyStage>.Instance.MSG_GET_BATTLE_REWARD_REQ(_studyStage.Config.id, 0);
                }
                else
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.AlreadyGetReward);
                }
            }
        }
    }

    public void UpdateReturnBtnDisplay()
    {
        // The return button shows once the configured guide end stage is passed, or when the guide
        // is disabled.
        if (Singleton<ProxyStage>.Instance.IsPass((int)GameConfig.Instance.GuideStaticData.OldPlayerAutoPassEndStageId) || !GameConfig.Instance.GuideStaticData.GuideEnable)
        {
            ReturnBtn.gameObject.SetActive(true);
        }
        else
        {
            ReturnBtn.gameObject.SetActive(false);
        }
    }
}
