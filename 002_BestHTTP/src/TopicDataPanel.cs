/*
 * Lists card themes in an infinite scroll view one edition at a time. Themes from ProxyCollect are
 * split by Edition into three lists, and SetDatas hands the chosen list to the view. Init clears
 * and rebuilds the lists, then shows edition one. Card and theme change notifications both rebuild
 * the lists and reshow whichever edition was last chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopicDataPanel : UISinglePanel
{
    public DynamicInfinityScrollView topicDy;
    private List<Theme> datas;
    private EditionType editionType;
    private List<Theme> editionOneDatas = new List<Theme>();
    private List<Theme> editionTwoDatas = new List<Theme>();
    private List<Theme> editionThreeDatas = new List<Theme>();
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.Collect_Card_Change_Notify, Collect_Card_Change_Notify);
        // Both notifications go to the same rebuild handler.
        Messenger.AddListener(Define.Collect_Theme_Change_Notify, Collect_Card_Change_Notify);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.Collect_Card_Change_Notify, Collect_Card_Change_Notify);
        Messenger.RemoveListener(Define.Collect_Theme_Change_Notify, Collect_Card_Change_Notify);
    }

    public override void Init()
    {
        base.Init();
        if (editionOneDatas.Count != 0)
            editionOneDatas.Clear();
        if (editionTwoDatas.Count != 0)
            editionTwoDatas.Clear();
        if (editionThreeDatas.Count != 0)
            editionThreeDatas.Clear();
        GetAndDealDatas();
        UpdateUI();
    }

    /// <summary>
    /// Only appends, so callers must clear the three lists first or themes would be added twice.
    /// Themes whose edition is not 1, 2 or 3 are left out of every list.
    /// </summary>
    public void GetAndDealDatas()
    {
        datas = Singleton<ProxyCollect>.Instance.GetThemeDatas();
        foreach (var item in datas)
        {
            if (item.Edition == 1)
            {
                editionOneDatas.Add(item);
            }
            else if (item.Edition == 2)
            {
                editionTwoDatas.Add(item);
            }
            else if (item.Edition == 3)
            {
                editionThreeDatas.Add(item);
            }
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        SetDatas(EditionType.EditionOne);
    }
    public void SetDatas(EditionType edition)
    {
        // The edition is recorded even when it matches no case; the view then keeps its current
        // data.
        editionType = edition;
        switch (edition)
        {
            case EditionType.EditionOne:
                topicDy.SetDataProvider(editionOneDatas);
                break;
            case EditionType.EditionTwo:
                topicDy.SetDataProvider(editionTwoDatas);
                break;
            case EditionType.EditionThree:
                topicDy.SetDataProvider(editionThreeDatas);
                break;
            default:
                break;
        }
    }

    void Collect_Card_Change_Notify()
    {
        editionOneDatas.Clear();
        editionTwoDatas.Clear();
        editionThreeDatas.Clear();
        GetAndDealDatas();
        SetDatas(editionType);
    }
}
