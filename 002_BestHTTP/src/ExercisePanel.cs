/*
 * Shows the rank-based card group in the exercise panel and keeps it current. The group id comes
 * from ProxyRank each time the UI refreshes. The card item is created on the first refresh and
 * only re-filled with ProxyCard group data after that. Refreshes happen when the panel opens, when
 * a card group is deleted or updated, and when the weekly card group message arrives.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExercisePanel : UISinglePanel
{
    public GameObject selectCardGroup;
    private CardGroupEquipItem _createGroupEquipItem;
    public override void AddListener()
    {
        base.AddListener();
        // Deletion and update both go through OnUpdateGroup, which just calls UpdateUI. Each
        // AddListener here must be matched by the RemoveListener in ReleaseListener.
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_DEL.ToString(), OnUpdateGroup);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnUpdateGroup);
        Messenger.AddListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), UpdateUI);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_DEL.ToString(), OnUpdateGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnUpdateGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), UpdateUI);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        //获得对应等级玩家段位牌库
        int curGroupId = Singleton<ProxyRank>.Instance.GetRankCardGroup();
        // The item is created only once. Later calls reuse it and swap its data, so reopening the
        // panel does not stack duplicate items under selectCardGroup.
        if (_createGroupEquipItem == null)
        {
            _createGroupEquipItem = CardGroupEquipItem.Create(selectCardGroup, curGroupId);
        }
        else
        {
            _createGroupEquipItem.SetData(Singleton<ProxyCard>.Instance.GetGroupData(curGroupId));
        }
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        UpdateUI();
    }

    /// <summary>
    /// 交换卡牌刷新
    /// </summary>
    private void OnUpdateGroup()
    {
        UpdateUI();
    }
}
