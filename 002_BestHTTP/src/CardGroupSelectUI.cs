/*
 * The window where the player picks a card group, using toggles that switch between normal and
 * weekly groups. UpdateUI rebuilds the list models from ProxyCard each time, and for normal groups
 * it adds placeholder slots. Clicking a slot arrives through ICardGroupHandle.OnClick. A group
 * with cards is equipped by broadcast and the window closes. An empty group opens the deck editor
 * instead. Card and group change messages refresh the list, and the weekly group message reruns
 * Init.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardGroupSelectUI : BaseUI, ICardGroupHandle, IClick<uint>
{
    public DynamicInfinityScrollView InfinityScrollView;

    public Toggle NormalTog;
    public Toggle WeeklyTog;

    [Header("预览空格子个数")]
    public int EmptyGridCount = 1;

    private List<CardGroupData> normalGroupDatas;
    private List<CardGroupData> weeklyGroupDatas;
    private List<CardGroupModel> showCardGroup;



    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), Init);         //周卡卡组下来

        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpdateUI);              //卡牌变化消息
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);        //卡组变化消息
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), Init);         //周卡卡组下来

        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpdateUI);              //卡牌变化消息
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);        //卡组变化消息
    }


    public override void Init()
    {
        base.Init();

        normalGroupDatas = Singleton<ProxyCard>.Instance.GetNormalCardGroup();
        weeklyGroupDatas = Singleton<ProxyCard>.Instance.GetWeeklyCardGroup();


        // The weekly toggle is hidden when there are no weekly groups, and in that case the normal
        // toggle is forced on so UpdateUI shows the normal list.
        var showTog = weeklyGroupDatas.Count > 0;
        WeeklyTog.gameObject.SetActive(showTog);

        if (!showTog)
        {
            NormalTog.isOn = !showTog;
            WeeklyTog.isOn = showTog;
        }

        UpdateUI();
    }


    public override void UpdateUI()
    {
        base.UpdateUI();

        normalGroupDatas = Singleton<ProxyCard>.Instance.GetNormalCardGroup();
        weeklyGroupDatas = Singleton<ProxyCard>.Instance.GetWeeklyCardGroup();

        showCardGroup = new List<CardGroupModel>();


        if (NormalTog.isOn)
        {
            for (int i = 0, cnt = normalGroupDatas.Count; i < cnt; i++)
            {
                 showCardGroup.Add(new CardGroupModel(i, normalGroupDatas[i]));
            }

            // Adds up to EmptyGridCount placeholder slots without going past MaxCardGroupCount.
            // For example, with a maximum of 10, 8 groups and one empty grid, min(2, 1) adds one
            // placeholder with index 8.
            if (showCardGroup.Count < CardUtil.MaxCardGroupCount)
            {
                var cnt = Mathf.Min(CardUtil.MaxCardGroupCount - showCardGroup.Count, EmptyGridCount);
                for (int i = 0; i < cnt; i++)
                {
                    showCardGroup.Add(new CardGroupModel(normalGroupDatas.Count + i, CardUtil.CardGroupDataEmpty));
                }
            }
        }
        else if (WeeklyTog.isOn)
        {
            // Weekly groups are listed as they are, with no placeholder slots.
            for (int i = 0, cnt = weeklyGroupDatas.Count; i < cnt; i++)
            {
               
                   showCardGroup.Add(new CardGroupModel(i, weeklyGroupDatas[i]));

            }
        }

        InfinityScrollView.ResetUI();
        InfinityScrollView.SetDataProvider(showCardGroup);
    }


    /// <summary>
    /// Switching toggles fires a handler for the toggle turning off and one for the toggle turning
    /// on. Only the handler whose toggle is now on rebuilds the list.
    /// </summary>
    public void Invoke_WeeklyExempt(bool isChange)
    {
        if (WeeklyTog.isOn) UpdateUI();
    }
    public void Invoke_DailyNormal(bool isChange)
    {
        if (NormalTog.isOn) UpdateUI();
    }

   public void OnClick(uint groupId)
    {
        CardGroupData data = Singleton<ProxyCard>.Instance.GetGroupData((int) groupId);
        if (data == null)
        {
            return;
        }
        // A group with cards is broadcast as equipped; CardGroupEquipItem loads it and records its
        // id. An empty group goes to EditCardUI instead, with MSG_CARD_GROUP_LOOK carrying the id.
        if (data.CardUUID.Count > 0)
        {
            Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), groupId);
            Invoke_Close();
        }
        else
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.EditCardUI);
            Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), groupId);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Every close, including the one after equipping, broadcasts OPEN_UI for the compare-study
        // module.
        Messenger.Broadcast(MSG_COMPARE_STUDY.OPEN_UI.ToString());
    }

    public void Invoke_CardDeck()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.DeckUI);

    }

}
