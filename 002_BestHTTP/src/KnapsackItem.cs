/*
 * Backpack slot cell that shows an item's background, icon, name, count and effects. OnLoad finds
 * unassigned parts among the children named "Icon", "Text", "Name" and "fx", adding a
 * KnapsackNumItem to "Text" when it has none. When the root graphic takes raycasts, OnLoad also
 * hooks a long press to show details and the release to hide them. SetData clears the cell, then
 * fills it from the item's config, with a distinct background and the gold effect for grade 3. A
 * long press opens card details for type 6 items and the shared ItemInfoUI tooltip for others;
 * SetTips can replace this with a tap that opens ItemComeUI.
 */
using System;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KnapsackItem : UIItemBase<ItemModel>
{

    /// <summary>
    /// NonSerialized, so the inspector cannot set these fields; OnLoad looks each one up unless
    /// code assigned it first.
    /// </summary>
    [NonSerialized]
    public Image Bg;
    [NonSerialized]
    public Image Icon;
    [NonSerialized]
    public KnapsackNumItem Num;
    [NonSerialized]
    public Text Name;
    [NonSerialized]
    public GameObject FxObj;
    [NonSerialized]
    public GameObject GoldFxObj;
    
    /// <summary>
    /// True from a long press that opened details until the next release, so HideItem only closes
    /// what ShowItem opened.
    /// </summary>
    private bool isShowing;
    private bool _isTips;
    private Vector2 iconSize;

    protected override void OnLoad()
    {
        base.OnLoad();

        Transform transform = base.transform;

        if (Bg == null)
        {
            Bg = transform.GetComponent<Image>();
        }

        if (Bg != null)
        {
            Bg.sprite = UIPathDefines.GetSpriteByPath("Atlas_Common", "icon_bg_02");          
        }

        if (Icon == null)
        {
            Icon = transform.Find("Icon").GetComponent<Image>();
        }

        if (Icon != null)
        {
            RectTransform trans = Icon.GetComponent<RectTransform>();
            // The icon's original size is kept so that SetIcon can fit each new sprite into the
            // same box.
            iconSize = trans.sizeDelta;
            Icon.gameObject.SetActive(true);
        }

        if (Num == null)
        {
            Transform trans = transform.Find("Text");
            Num = trans.GetComponent<KnapsackNumItem>();
            if (Num == null)
            {
                Num = trans.gameObject.AddComponent<KnapsackNumItem>();
            }
        }

        if (Name == null)
        {
            Transform trans = transform.Find("Name");
            if (trans != null)
            {
                Name = trans.GetComponent<Text>();
            }
        }
        if (Name != null)
        {
            Name.gameObject.SetActive(true);
        }        

        if (GoldFxObj == null)
        {
            Transform trans = transform.Find("fx");
            if (trans != null)
            {
                GoldFxObj = trans.gameObject;
                GoldFxObj.SetActive(false);
            }
        }

        // 添加长按的显示
        var graphic = base.GetComponent<Graphic>();
        // Only a raycast-target graphic receives pointer events, so without one no long-press
        // handlers are added.
        if (graphic != null && graphic.raycastTarget)
        {
            var event_listen = EventTriggerListener.Get(base.gameObject);
            event_listen.onLongPress += ShowItem;
            event_listen.onUp += HideItem;
        }
    }

    public override void SetData(ItemModel data)
    {
        base.SetData(data);
        ResetUI();

        if (data != null)
        {
            if (data.Config != null)
            {
                // Grade 3 gets the alternate background and the gold effect; any other grade gets
                // the default background with the effect off.
                SetBg(data.Config.grade == 3
                    ? UIPathDefines.GetSpriteByPath("Atlas_Common", "acticity_raffle_pic_09") : UIPathDefines.GetSpriteByPath("Atlas_Common", "icon_bg_02"));
                SetIcon(ItemHelper.GetItemSprite(data.Config));
                SetName(data.Config.name);
                SetPlayGoldFx(data.Config.grade == 3);
            }

            // The count is refreshed even when Config is null, and in that case the icon and name
            // stay hidden.
            RefreshNum();
        }
    }

    public void SetTips(bool isTips)
    {
        Graphic graphic = base.GetComponent<Graphic>();
        if (graphic != null && graphic.raycastTarget)
        {
            EventTriggerListener eventListen = EventTriggerListener.Get(base.gameObject);
            if (isTips)
            {
                eventListen.onClick += ShowComeUI;
                // In tips mode the long-press and release handlers are cleared by assignment,
                // which drops every subscriber, and a tap opens ItemComeUI. Passing false changes
                // nothing.
                eventListen.onLongPress = null;
                eventListen.onUp = null;
            }
        }
    }

    public void SetItemNum(int num)
    {
        // An equal count returns early, so neither the label nor the effect replays.
        if (Data.Num != num)
        {
            Data.SetNum(num);
            RefreshNum();
            PlayFx();
        }
    }

    private void SetBg(Sprite sprite)
    {
        if (Bg != null)
        {
            Bg.sprite = sprite;
        }
    }

    private void SetIcon(Sprite sprite)
    {
        if (Icon != null)
        {
            Icon.enabled = true;
            Icon.sprite = sprite;
            ToolUtils.SelfAdaption(Icon, iconSize.x, iconSize.y);
        }
    }

    private void SetName(string val)
    {
        if (Name != null)
        {
            Name.enabled = true;
            // The text is looked up by Data.Config.id through LanguageConfig; val is not read.
            Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, Data.Config.id));
        }
    }

    private void RefreshNum()
    {
        if (Num != null)
        {
            Num.gameObject.SetActive(true);
            Num.SetData(Data);
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayFx()
    {
        if (FxObj != null)
        {
            // Deactivating an already active effect before activating it again makes components
            // that start on enable run again, so the effect restarts.
            if (FxObj.activeInHierarchy)
            {
                FxObj.SetActive(false);
            }
            FxObj.SetActive(true);
        }
    }

    private void SetPlayGoldFx(bool isShow)
    {
        if (GoldFxObj != null)
        {
            if (isShow)
            {
                if (GoldFxObj.activeInHierarchy)
                {
                    GoldFxObj.SetActive(false);
                }
                GoldFxObj.SetActive(true);
            }
            else
            {
                GoldFxObj.SetActive(false);
            }
        }
    }

    private void ResetUI()
    {
        if (Icon != null)
        {
            // The background is left as it is; SetData sets it again whenever a config exists.
            Icon.enabled = false;
        }

        if (Name != null)
        {
            Name.enabled = false;
        }

        if (Num != null)
        {
            Num.gameObject.SetActive(false);
        }

        if (FxObj != null)
        {
            FxObj.SetActive(false);
        }

        if (GoldFxObj != null)
        {
            GoldFxObj.SetActive(false);
        }
    }

    /// <summary>
    /// 是卡牌的时候，查看卡牌详情，兼容历史代码。
    /// </summary>
    /// <param name="go"></param>
    private void ShowItem(GameObject go)
    {
        if (!isShowing && Data != null && Data.Config != null)
        {
            // 查看卡牌详情
            if (Data.Config.type == 6) 
            {
                if (!string.IsNullOrEmpty(Data.Config.parameter))
                {
                    // The parameter is split on '~' and needs at least two parts; its first part
                    // is parsed into Card. For example, "12~3" builds Card(12, 1). A non-numeric
                    // first part makes int.Parse throw.
                    string [] split_array = Data.Config.parameter.Split('~');
                    if (split_array.Length > 1)
                    {
                        Card card = new Card(int.Parse(split_array[0]), 1);
                        CardDetailUI.Open(card, false, true);
                    }
                }
            }
            else
            {
                ItemInfoUI.Instance.Show(LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, Data.Config.id)),
                    LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, Data.Config.id, true)));
            }

            // Set for type 6 items too, so the release after a card view also clears the flag.
            isShowing = true;
        }
    }

    private void HideItem(GameObject go)
    {
        if (isShowing)
        {
            // Type 6 items keep the card detail window open on release; only the tooltip is hidden
            // for other types.
            if (Data.Config.type == 6)
            {
            }
            else
            {
                ItemInfoUI.Instance.SetActive(false);
            }

            isShowing = false;
        }
    }

    private void ShowComeUI(GameObject go)
    {
        ItemComeUI.Instance.Show(Data);
    }

    public void SetNameActive(bool active)
    {
        if (Name != null)
        {
            Name.enabled = active;
        }
    }

    public void SetNumActive(bool active)
    {
        if (Num != null)
        {
            Num.gameObject.SetActive(active);
        }
    }
  
}
