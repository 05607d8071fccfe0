/*
 * Shows one post and its comments in a LoopListView2. Row 0 is the post itself; later rows are
 * comments. Init builds the header entry, starts the list with just that row and asks ProxyDynamic
 * for comments. The callback Getdate runs UpdateUI, which appends ProxyDynamic's current comment
 * list. Scrolling past the end resets the list to the header and requests the page after the last
 * stored comment id. Messenger events refresh the header or a comment row, reload after a new
 * comment, or close the view when the post is deleted.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class CommentUI : BaseUI
{
    public InputField InputField;
    public Transform ReviewObj;
    public GameObject loading;

    public LoopListView2 mLoopListView;
    /// <summary>
    /// Index 0 is the post header and comment n sits at n+1. RefreshItem(int) relies on this shift.
    /// </summary>
    private List<CommentInfos> commentInfolist;
    private DynamicattentionItem _dynamicitem;
    private string _dynamicId;
    private DynamicInfos _DynamicInfos;

    private CanvasGroup _group;
    private bool isClick;
    private float oldvar;
    private float curvar;
    /// <summary>
    /// listenScrollview treats a y value crossing from above this threshold to at or below it as
    /// the signal to load more.
    /// </summary>
    private float minHight = -0.001f;

    #region Init

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<CommentData, int>(MSG_UI.MSG_UI_COMMENT_COMMENT_ITEM.ToString(),
            RefreshUI);
        Messenger.AddListener<DynamicInfos,int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(),
            RefreshItem);
        Messenger.AddListener<int>(MSG_UI.MSG_UI_COMMENT_LIKE_ITEM.ToString(),
            RefreshItem);
        Messenger.AddListener(MSG_UI.MSG_UI_DELETE_DYNAMIC_ITEM.ToString(), DeleteUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<CommentData, int>(MSG_UI.MSG_UI_COMMENT_COMMENT_ITEM.ToString(),
            RefreshUI);
        Messenger.RemoveListener<DynamicInfos, int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(),
            RefreshItem);
        Messenger.RemoveListener(MSG_UI.MSG_UI_DELETE_DYNAMIC_ITEM.ToString(), DeleteUI);
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_COMMENT_LIKE_ITEM.ToString(),
            RefreshItem);
    }

    /// <summary>
    /// Nothing is set up when the post info is null.
    /// </summary>
    public void Init(DynamicInfos Dynamicinfos,string dynamicID)
    {
        if (Dynamicinfos != null)
        {
            _DynamicInfos = Dynamicinfos;
            _dynamicId = dynamicID;
            _group = ReviewObj.GetComponent<CanvasGroup>();
            // The review panel starts invisible, and Invoke_Move fades it in.
            _group.alpha = 0;
           
            InitplayerInfo(Dynamicinfos);
            // The list view starts with one row, the header, until comments arrive.
            mLoopListView.InitListView(commentInfolist.Count, OnGetItemByIndex);

            isClick = false;

            // Stored comments are cleared before the first page is requested with an empty cursor.
            Singleton<ProxyDynamic>.Instance.ClearCommentDate();
            Singleton<ProxyDynamic>.Instance.GetDynamicComment(new Callback(Getdate), _dynamicId,string.Empty);
            // dynamicID must be numeric, or int.Parse throws.
            Singleton<ProxyDynamic>.Instance.UnHandleRedPoint(int.Parse(dynamicID));
            loading.SetActive(true);
        }
    }

    private void Getdate()
    {
        UpdateUI();
    }

    /// <summary>
    /// Appends rather than replaces. Every caller first resets commentInfolist to the header
    /// through InitplayerInfo, so pages are not stacked twice.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        List<CommentInfos> commentinfos = Singleton<ProxyDynamic>.Instance.GetCommentInfolist();
        commentInfolist.AddRange(commentinfos);

        // The false argument keeps the current scroll position while the row count changes.
        mLoopListView.SetListItemCount(commentInfolist.Count,false);
        mLoopListView.RefreshAllShownItem();
        loading.SetActive(false);
    }



    /// <summary>
    /// Replaces commentInfolist with a new one-entry list. That entry copies the post fields into a
    /// CommentInfos so it can share the list with comments. The post's comment count is stored in
    /// _comment.
    /// </summary>
    private void InitplayerInfo(DynamicInfos Dynamicinfos)
    {
        commentInfolist = new List<CommentInfos>();
        CommentInfos comment = new CommentInfos();
        comment.commentdata = new CommentData();
        comment.comerdata = new CommenterData();
        comment.commentdata._id = Dynamicinfos.dynamicdata.id;
        comment.commentdata.player_id = Dynamicinfos.dynamicdata.player_id;
        comment.commentdata._comment = Dynamicinfos.dynamicdata.comment_num;
        comment.commentdata.like_num = Dynamicinfos.dynamicdata.like_num;
        comment.commentdata.is_like = Dynamicinfos.dynamicdata.is_like;
        comment.commentdata.c_time = Dynamicinfos.dynamicdata.publish_time;
        comment.comerdata = Dynamicinfos.comerdata;
        commentInfolist.Add(comment);
    }

    #endregion

    #region LoopView

    public CommentInfos GetCommentByIndex(int index)
    {
        if (index < 0 || index >= commentInfolist.Count)
        {
            return null;
        }
        return commentInfolist[index];
    }

    /// <summary>
    /// Row 0 uses "DynamicItem1" for d_type "5" or "6" and "DynamicItem2" otherwise. Every other
    /// row uses "Discuss".
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= commentInfolist.Count)
        {
            return null;
        }
        CommentInfos commentdata = GetCommentByIndex(index);

        if (commentdata == null)
        {
            return null;
        }
        LoopListViewItem2 item = null;
        if (index == 0)
        {
            if (_DynamicInfos.dynamicdata.d_type == "5" || _DynamicInfos.dynamicdata.d_type == "6")
            {
                item = listView.NewListViewItem("DynamicItem1");
            }
            else
            {
                item = listView.NewListViewItem("DynamicItem2");
            }

            DynamicattentionItem itemScript = item.GetComponent<DynamicattentionItem>();
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }

            itemScript.SetData(_DynamicInfos);
            return item;
        }

        item = listView.NewListViewItem("Discuss");
        CommentUIItem itemScript1 = item.GetComponent<CommentUIItem>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }

        itemScript1.SetData(commentdata);
        return item;
    }

    /// <summary>
    /// Stores the new post info and updates the header row only while that row is on screen. An
    /// off-screen header picks it up from _DynamicInfos when it is next built.
    /// </summary>
    private void RefreshItem(DynamicInfos infos,int index)
    {
        if (loading != null)
        {
            loading.SetActive(false);
        }

        if (infos != null)
        {
            _DynamicInfos = infos;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(0);
            if (item != null)
            {
                DynamicattentionItem itemScript = item.GetComponent<DynamicattentionItem>();
                if (itemScript != null)
                {
                    itemScript.RefreshbyCallBack(infos);
                }
            }
        }
    }

    /// <summary>
    /// The comment index is shifted by one for the header, so Index 0 refreshes row 1.
    /// </summary>
    private void RefreshItem(int Index)
    {
        if (loading != null)
        {
            loading.SetActive(false);
        }

        if ((Index + 1) <= commentInfolist.Count)
        {
            mLoopListView.RefreshItemByItemIndex(Index + 1);
        }
    }

    /// <summary>
    /// Writes the new comment count into the post, rebuilds the header-only list and requests
    /// comments again from the start.
    /// </summary>
    void RefreshUI(CommentData data,int commentNum)
    {
        if (data != null)
        {
            _DynamicInfos.dynamicdata.comment_num = commentNum.ToString();
            InitplayerInfo(_DynamicInfos);
            Singleton<ProxyDynamic>.Instance.GetDynamicComment(new Callback(Getdate), _dynamicId, string.Empty);
        }
    }

    void DeleteUI()
    {
        Invoke_Close();
    }
    #endregion

    #region button

    /// <summary>
    /// Empty input shows a tooltip and sends nothing. Otherwise the first stored comment's id is
    /// sent along with the new text, and the store is cleared first.
    /// </summary>
    public void InvokeInput()
    {
        if (string.IsNullOrEmpty(InputField.text))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1295"));
            return;
        }

        if (loading != null)
        {
            loading.SetActive(true);
        }

        string lastcommentid = string.Empty;
        List<CommentInfos> temp = Singleton<ProxyDynamic>.Instance.GetCommentInfolist();
        if (temp != null && temp.Count > 0)
        {
            lastcommentid = temp[0].commentdata._id;
        }
        Singleton<ProxyDynamic>.Instance.ClearCommentDate();
        Singleton<ProxyDynamic>.Instance.CommentDynamic(_dynamicId, InputField.text, lastcommentid);
        InputField.text = string.Empty;
    }

    /// <summary>
    /// Works only once per Init. It moves the review panel up 50 units over 0.3 s while fading it
    /// in over 0.2 s.
    /// </summary>
    public void Invoke_Move()
    {
        if (isClick)
            return;
        isClick = true;
        var key = DOTween.Sequence();
        var mover = ReviewObj.DOLocalMoveY(ReviewObj.localPosition.y + 50, 0.3f);
        var fader = _group.DOFade(1, 0.2f);
        key.Append(mover);
        key.Join(fader);
    }

    public void listenScrollview(Vector2 vec)
    {
        curvar = vec.y;
        // Fires once per crossing. An old value of 0.01 and a current value of -0.002 load a page,
        // while a following -0.005 (old -0.002) does not.
        if (oldvar > minHight && oldvar > curvar && curvar <= minHight)
        {
            loading.SetActive(true);
            List<CommentInfos> temp = Singleton<ProxyDynamic>.Instance.GetCommentInfolist();
            if (temp == null || temp.Count == 0)
            {
                loading.SetActive(false);
                oldvar = curvar;
                return;
            }
            int length = temp.Count;
            // The last stored comment's id is the cursor for the next page; an empty store stops
            // above.
            String lastcommentid = temp[length - 1].commentdata._id;
            // The list drops back to the header alone, and UpdateUI then appends the new page.
            commentInfolist.Clear();
            commentInfolist = null;
            InitplayerInfo(_DynamicInfos);

            Singleton<ProxyDynamic>.Instance.GetDynamicComment(new Callback(Getdate), _dynamicId, lastcommentid);
        }
        // Updated on every call so the next event compares against this one.
        oldvar = curvar;
    }

    #endregion
}
