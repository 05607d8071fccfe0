/*
 * Lists the player's normal card groups that contain at least one card, in an infinite scroll
 * view. Each model keeps the group's position in the full list, so indices can skip groups that
 * were filtered out. When a group share message arrives, this window closes, so picking a group
 * from the list ends the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;

class CardGroupModule : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;
    
    [Header("预览空格子个数")]
    public int EmptyGridCount = 1;

    private List<CardGroupData> normalGroupDatas;
    private List<CardGroupModel> showCardGroup;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<CardGroupData>(MSG_CARD.MSG_CARD_GROUP_SHARE.ToString(), Onclick);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<CardGroupData>(MSG_CARD.MSG_CARD_GROUP_SHARE.ToString(), Onclick);
    }
    public override void Init()
    {
        base.Init();
        UpdateUI();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();

        normalGroupDatas = Singleton<ProxyCard>.Instance.GetNormalCardGroup();


        showCardGroup = new List<CardGroupModel>();

        for (int i = 0, cnt = normalGroupDatas.Count; i < cnt; i++)
        {

            // Groups with no card UUIDs are left out, which lets CardGroupModuleItem take the
            // first card without an empty check.
            if(normalGroupDatas[i].CardUUID.Count > 0)
            {
                showCardGroup.Add(new CardGroupModel(i, normalGroupDatas[i]));

            }

     
        }
        // The scroll view is reset before the new provider is set, so no stale cells remain after
        // a refresh.
        InfinityScrollView.ResetUI();
        InfinityScrollView.SetDataProvider(showCardGroup);


    }

    void Onclick(CardGroupData data)
    {
        Invoke_Close();
    }
}
