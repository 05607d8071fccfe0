using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 潮流话题列表: the feed rows of one tab, loaded from ProxyDynamic a page at a time (the next page
/// when the list is pulled past its end). RedTips tells of unread comments on the player's posts.
/// </summary>
public class DynamicattentionChildPanel : UISinglePanel
{
    public LoopListView2 mLoopListView;
    public GameObject loading;
    public GameObject RedTips;
    public Text RedTipsText;

    private DynamicType _type;
    private bool _listInited;
    private float _oldvar;
    private const float minHight = -0.001f;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<DynamicInfos, int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(), RefreshItem);
        Messenger.AddListener(MSG_UI.MSG_UI_DELETE_DYNAMIC_ITEM.ToString(), RefreshList);
        Messenger.AddListener<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), UpdateRedTips);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<DynamicInfos, int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(), RefreshItem);
        Messenger.RemoveListener(MSG_UI.MSG_UI_DELETE_DYNAMIC_ITEM.ToString(), RefreshList);
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), UpdateRedTips);
    }

    /// <summary>
    /// Shows a tab from its first page; the caller has cleared the proxy's list.
    /// </summary>
    public void RestUI(DynamicType type)
    {
        _type = type;
        if (!_listInited)
        {
            mLoopListView.InitListView(0, OnGetItemByIndex);
            _listInited = true;
        }
        RefreshList();
        UpdateRedTips(0);
        _Load(string.Empty);
    }

    private void _Load(string lastId)
    {
        loading.SetActive(true);
        Singleton<ProxyDynamic>.Instance.GetDynamicList(_type, lastId, OnListLoaded);
    }

    private void OnListLoaded()
    {
        loading.SetActive(false);
        RefreshList();
    }

    private void RefreshList()
    {
        mLoopListView.SetListItemCount(Singleton<ProxyDynamic>.Instance.GetDynamiclist().Count, false);
        mLoopListView.RefreshAllShownItem();
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        List<DynamicInfos> list = Singleton<ProxyDynamic>.Instance.GetDynamiclist();
        if (index < 0 || index >= list.Count)
        {
            return null;
        }
        DynamicInfos infos = list[index];
        // Text posts (types 5 and 6) use the plain row, shared content the row with a preview.
        LoopListViewItem2 item = listView.NewListViewItem(infos.dynamicdata.d_type == "5" || infos.dynamicdata.d_type == "6" ? "DynamicItem1" : "DynamicItem2");
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        item.GetComponent<DynamicattentionItem>().SetData(infos);
        return item;
    }

    private void RefreshItem(DynamicInfos infos, int index)
    {
        LoopListViewItem2 item = index >= 0 ? mLoopListView.GetShownItemByItemIndex(index) : null;
        if (infos == null || item == null)
        {
            return;
        }
        DynamicattentionItem itemScript = item.GetComponent<DynamicattentionItem>();
        itemScript.RefreshbyCallBack(infos);
        if (itemScript.loading != null)
        {
            itemScript.loading.SetActive(false);
        }
    }

    private void UpdateRedTips(int dynamicId)
    {
        int count = Singleton<ProxyDynamic>.Instance.getredpointlist.Count;
        RedTips.SetActive(count > 0);
        RedTipsText.text = string.Format(TextUtil.DynamicRedNewTips, count);
    }

    /// <summary>
    /// The red tips bar takes the player to the tab of posts about them.
    /// </summary>
    public void Invoke_LookRedTips()
    {
        RedTips.SetActive(false);
        Messenger.Broadcast(MSG_UI.MSG_UI_LOOK_RED_TIPS.ToString());
    }

    /// <summary>
    /// Fires once as the list is pulled below its end; the last row's id asks for the next page.
    /// </summary>
    public void listenScrollview(Vector2 vec)
    {
        List<DynamicInfos> list = Singleton<ProxyDynamic>.Instance.GetDynamiclist();
        if (_oldvar > minHight && _oldvar > vec.y && vec.y <= minHight && list.Count > 0 && !loading.activeSelf)
        {
            _Load(list[list.Count - 1].dynamicdata.id);
        }
        _oldvar = vec.y;
    }
}
