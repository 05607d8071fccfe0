/*
 * Full-screen history window with the same horizontal CompetitionItem row as the history panel.
 * Open shows it through UIManager and fills it with all tournament records or only the high-rank
 * ("imprint") ones. Items that expand or collapse send messages that widen or narrow the content
 * by Tdistance. The prefab is loaded in OnLoad, which must run before SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class HistoryPreviewUI : BaseUI
{
    public Transform Parent;
    GameObject prefab;
    [Header("离左侧距离")]
    public float LeftDistance = 203f;
    [Header("间隔位置大小")]
    public float Distance = 200f;
    [Header("展开的距离")]
    public float Tdistance = 280f;

    public static void Open(bool isImprint = false)
    {
        // SetData runs only when the window opened as this type.
        HistoryPreviewUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.HistoryPreviewUI) as HistoryPreviewUI;
        if (ui != null) {
            ui.SetData(isImprint);
        }
    }

    public void SetData(bool isImprint)
    {
        // Children are cleared before filtering. With an empty result the method returns with
        // Parent empty and its width unchanged.
        ToolUtils.DestroyChildren(Parent);
        List<TournamentRecord> tourList = FilterImprint(isImprint);
        
        if (tourList == null || tourList.Count <= 0)
            return;

        for (int i = 0, len = tourList.Count; i < len; i++)
        {
            CompetitionItem obj = ToolUtils.AddChild<CompetitionItem>(Parent.gameObject, prefab);
            // Same layout as the history panel: with the defaults, index 1 sits at x = 1*200+203 =
            // 403, y = -292.
            obj.transform.localPosition = new Vector3(i * Distance + LeftDistance, -292, 0);
            obj.SetData(tourList[i]);
        }

        UpdateRenderContentSize(tourList.Count * Distance);
        // Moves the scroll content back to x = 0, so the first item is visible after each refill.
        Parent.localPosition = new Vector3(0, Parent.localPosition.y, Parent.localPosition.z);
    }

    List<TournamentRecord> FilterImprint(bool isImprint) {
        List<TournamentRecord> resList = new List<TournamentRecord>();
        // Imprint mode keeps records whose max_rank is 26 or more, so "26" is kept and "25"
        // dropped. int.Parse throws if max_rank is not an integer string.
        if (isImprint) {
            List<TournamentRecord> allRecords = Singleton<ProxyLevelRank>.Instance.GetTournamentRecordList();
            foreach (TournamentRecord tournament in allRecords) {
                if (int.Parse(tournament.max_rank) >= 26)
                    resList.Add(tournament);
            }
        }else {
            // Without the filter, the proxy's own list is returned, not a copy.
            resList = Singleton<ProxyLevelRank>.Instance.GetTournamentRecordList();
        }
        return resList;
    }

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<TournamentRecord>(MSG_HISTORYSEASON.UPDATE_ITEM_DISTANCE.ToString(), AddItemDistance);
        Messenger.AddListener<TournamentRecord>(MSG_HISTORYSEASON.CLOSE_ITEM_DISTANCE.ToString(), DecreaseItemDistance);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<TournamentRecord>(MSG_HISTORYSEASON.UPDATE_ITEM_DISTANCE.ToString(), AddItemDistance);
        Messenger.RemoveListener<TournamentRecord>(MSG_HISTORYSEASON.CLOSE_ITEM_DISTANCE.ToString(), DecreaseItemDistance);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CompetitionItem");
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    /// <summary>
    /// 增加Item的数量间隔
    /// </summary>
    /// <param name="tour"></param>
    private void AddItemDistance(TournamentRecord tour)
    {
        // Widens the content by Tdistance for any record. The history panel reacts to the same
        // message.
        UpdateRenderContentSize(Parent.GetComponent<RectTransform>().sizeDelta.x + Tdistance);
    }
    /// <summary>
    /// 关闭Item的数量间隔
    /// </summary>
    /// <param name="tour"></param>
    private void DecreaseItemDistance(TournamentRecord tour)
    {
        // Narrows the content by Tdistance with no lower bound.
        UpdateRenderContentSize(Parent.GetComponent<RectTransform>().sizeDelta.x - Tdistance);
    }
    /// <summary>
    /// 设置UI窗体大小
    /// </summary>
    /// <param name="width"></param>
    private void UpdateRenderContentSize(float width)
    {
        // Width changes; height is kept.
        Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, Parent.GetComponent<RectTransform>().sizeDelta.y);
    }
}
