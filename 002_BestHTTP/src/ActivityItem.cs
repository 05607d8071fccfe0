/*
 * Represents one activity entry: it sets its red point type from the activity's itype, fills both
 * title texts and the background sprite, and passes its data to an assigned callback when clicked.
 * OpenActivity picks a window from window_temp: 1 opens the sign window, 2 opens the first-change
 * window and records the activity id in ProxyActivity, and any other value opens the UI named by
 * the link string. Pointer enter and exit broadcast the activity messages that ActivityPageView
 * uses to pause and resume its auto paging.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityItem : UIItemBase<MSG.msg_ActivityData>, IPointerEnterHandler, IPointerExitHandler
{
    public Text TitleName;
    public Text TitleName2;
    public Toggle Toggle;
    public ReadPoint redPoint;
    public Callback<MSG.msg_ActivityData> callback;
    public Image background;
    public Image Icon;
    private MSG.msg_ActivityData _config;
    /// <summary>
    /// Exposes the data last passed to SetData.
    /// </summary>
    public MSG.msg_ActivityData getConfig
    {
        get { return _config; }
    }

    public override void SetData(MSG.msg_ActivityData data)
    {
        base.SetData(data);
        _config = data;
        if (redPoint != null)
        {
            // The red point is keyed by activity id, except for itype 100 where, when
            // getJinCailist returns entries, it is keyed to 0 with the JINCAI state; itype values
            // outside the listed ones keep the previously set type.
            redPoint.SetId((int)data.activity_id);
            if (data.itype == 1)
            {
                redPoint.SetReadStateType(ReadStateType.QianDao);
            }
            else if (data.itype == 2)
            {
                redPoint.SetReadStateType(ReadStateType.Task);
            }
            else if (data.itype == 3)
            {
                redPoint.SetReadStateType(ReadStateType.HUD);
            }
            else if (data.itype == 7)
            {
                redPoint.SetReadStateType(ReadStateType.ONLINE);
            }
            else if (data.itype == 100)
            {
                var tasklist = Singleton<ProxyActivity>.Instance.getJinCailist();
                if (tasklist.Count>0)
                {
                    redPoint.SetId(0);
                    redPoint.SetReadStateType(ReadStateType.JINCAI);
                }
            }
        }
        if (TitleName)
        {
            TitleName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ActivityConfig, (int)_config.activity_id));
        }
        if (TitleName2)
        {
            TitleName2.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ActivityConfig, (int)_config.activity_id));
        }
        if (Icon != null)
        {
            var dt1 = Singleton<ProxyLogin>.Instance.GetServerTime();
            var dt = ToolUtils.GetDataTime(_config.start_time);
            var c = DateTime.Compare(dt1, dt);
            // The icon always ends up hidden here.
            Icon.gameObject.SetActive(false);
        }
        if (background)
        {
            background.sprite = ToolUtils.SpriteByLanguage(_config.pic, 2);
        }
    }

    public void InvokeItem()
    {
        if (callback != null)
        {
            callback.Invoke(_config);
        }
    }

    public void OpenActivity()
    {
        if (_config != null)
        {
            var open = _config.is_open_show == 0 ? false : true;

            open = (_config.is_open == 1) ? true : false;

            // window_temp is parsed as an integer on each call, so it must hold a numeric string.
            if (int.Parse(_config.window_temp) == 1)
            {
                SignUI signui = Singleton<UIManager>.Instance.OpenUI(UIType.SignUI) as SignUI;
                if (signui == null)
                {
                    return;
                }
                signui.InitSign(SignUI.SignType.NO_REPEAT, _config);
            }
            else if (int.Parse(_config.window_temp) == 2)
            {
                FirstChangeUI firstChange = Singleton<UIManager>.Instance.OpenUI(UIType.FirstChangeUI) as FirstChangeUI;
                if (firstChange == null)
                {
                    return;
                }
                firstChange.Init(_config);
                Singleton<ProxyActivity>.Instance._activityInfo.Add(_config.activity_id);
            }
            else
            {
                // A link string that matches no UIType falls back to UIType.None.
                UIType type = StringUtil.GetEnumFromString<UIType>(_config.link, UIType.None);
                BaseUI UI = Singleton<UIManager>.Instance.OpenUI(type);
                if (UI == null)
                {
                    return;
                }
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Carries this activity's id so the page view can highlight the matching dot.
        Messenger.Broadcast<int>(MSG_ACTIVITY.ONPOINTERENTER.ToString(), (int)_config.activity_id);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Messenger.Broadcast(MSG_ACTIVITY.ONPOINTEREXIT.ToString());
    }

}
