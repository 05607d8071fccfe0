/*
 * Shows the player's past tournament records as a horizontal row of CompetitionItem entries inside
 * Parent. UpdateUI asks ProxyLevelRank for the list using the login uid and player id, and
 * GetDataCallBack rebuilds the row when the data arrives. The item prefab is loaded in OnLoad, so
 * OnLoad must have run before the callback fires. Two Messenger messages, one per item, widen or
 * narrow the content by Tdistance while the item positions stay fixed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleCurDataPanel : UISinglePanel
{
    public Transform Parent;
    public GameObject NotRecordObj;

    GameObject prefab;
    [Header("离左侧距离")]
    public float LeftDistance = 203f;
    [Header("间隔位置大小")]
    public float Distance = 200f;
    [Header("展开的距离")]
    public float Tdistance = 280f;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<TournamentRecord>(MSG_HISTORYSEASON.UPDATE_ITEM_DISTANCE.ToString(), AddItemDistance);
        Messenger.AddListener<TournamentRecord>(MSG_HISTORYSEASON.CLOSE_ITEM_DISTANCE.ToString(), DecreaseItemDistance);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<TournamentRecord>(MSG_HISTORYSEASON.UPDATE_ITEM_DISTANCE.ToString(), AddItemDistance);
        Messenger.RemoveListener<TournamentRecord>(MSG_HISTORYSEASON.CLOSE_ITEM_DISTANCE.ToString(), DecreaseItemDistance);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }
    public override void OnLoad()
    {
        base.OnLoad();
        prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CompetitionItem");
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        Singleton<ProxyLevelRank>.Instance.GetTourmentList(GetDataCallBack, Singleton<ProxyLogin>.Instance.LoginMsg.uid,Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
    }
    private void GetDataCallBack()
    {
        // Old items are destroyed first, so repeated refreshes never stack duplicate rows.
        ToolUtils.DestroyChildren(Parent);
        List<TournamentRecord> tourList = Singleton<ProxyLevelRank>.Instance.GetTournamentRecordList();
        // The items are built whenever records exist, whether or not this panel is active.
        NotRecordObj.SetActive(tourList == null || tourList.Count==0);

        if (tourList != null && tourList.Count > 0)
        {
            for (int i = 0, len = tourList.Count; i < len; i++)
            {
                CompetitionItem obj = ToolUtils.AddChild<CompetitionItem>(Parent.gameObject, prefab);
                // Items sit at a fixed y of -292 and step right by Distance; with the defaults,
                // index 2 lands at x = 2*200+203 = 603.
                obj.transform.localPosition = new Vector3(i * Distance + LeftDistance, -292, 0);
                obj.SetData(tourList[i]);
            }
            // Content width is count times Distance, so 5 records give 1000. LeftDistance is not
            // added. If the list is empty, the width keeps its previous value.
            UpdateRenderContentSize(tourList.Count * Distance);
        }
    }

    /// <summary>
    /// 增加Item的数量间隔
    /// </summary>
    /// <param name="tour"></param>
    private void AddItemDistance(TournamentRecord tour)
    {
        // Widens the content by Tdistance (280 by default) whatever record is passed.
        // HistoryPreviewUI listens to the same message, so both resize if both are live.
        UpdateRenderContentSize(Parent.GetComponent<RectTransform>().sizeDelta.x + Tdistance);
    }
    /// <summary>
    /// 关闭Item的数量间隔
    /// </summary>
    /// <param name="tour"></param>
    private void DecreaseItemDistance(TournamentRecord tour)
    {
        // Shrinks the width by Tdistance. Nothing clamps it, so unmatched close messages can push
        // it below the items' real extent.
        UpdateRenderContentSize(Parent.GetComponent<RectTransform>().sizeDelta.x - Tdistance);
    }
    /// <summary>
    /// 设置UI窗体大小
    /// </summary>
    /// <param name="width"></param>
    private void UpdateRenderContentSize(float width)
    {
        // Only the width changes; the height is read back and kept.
        Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, Parent.GetComponent<RectTransform>().sizeDelta.y);
    }
}
