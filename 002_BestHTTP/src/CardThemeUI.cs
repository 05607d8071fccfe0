/*
 * Shows one collection theme: its name, the owned and total card counts, its description, a sorted
 * grid of its cards marked owned or not, and the reward button state. ShowDisplay does all the
 * drawing from a Theme. When the theme-change message arrives, the handler fetches the same theme
 * by id from ProxyCollect and redraws it. The click handler either requests the reward or previews
 * it. OnLoad must run before ShowDisplay, because it records the description's starting position
 * that each redraw restores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardThemeUI : BaseUI
{
    public Text ThemeName;
    public Text ThemeContent;
    public Text CollectNum;
    public Text ToDo;
    public DynamicInfinityScrollView cardGridDy;
    public Image _getReward;
    public Image _alreadyReward;
    public Image _awardIco;
    public Sprite NoneSprite;
    public Sprite HavontSprite;
    public Sprite AlreadySprite;
    public ScrollRect Rect;
    public float limitheight;
    /// <summary>
    /// The theme on display. Both the change handler and the click handler read it, so both assume
    /// ShowDisplay was first given a non-null theme.
    /// </summary>
    private Theme _theme;
    private Vector2 themeContentVec;
    private List<OneCardGrid> cardDatas = new List<OneCardGrid>();

    #region 单例
    public static CardThemeUI Instance
    {
        get
        {
            // Opens the window through UIManager and then reads it back with GetCurUI. A null
            // result is only logged, so callers can still receive null.
            var win = Singleton<UIManager>.Instance.OpenUI(UIType.CardThemeUI) as CardThemeUI;
            if (win == null)
                Singleton<UIManager>.Instance.OpenUI(UIType.CardThemeUI);

            win = Singleton<UIManager>.Instance.GetCurUI(UIType.CardThemeUI) as CardThemeUI;;
            if (win == null)
                RENMERIODebuger.LogError("代码错误，界面没有正常打开");
            return win;
        }
    }
    #endregion

    #region override
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.Collect_Theme_Change_Notify, Collect_Theme_Change_Notify);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(Define.Collect_Theme_Change_Notify, Collect_Theme_Change_Notify);    
    }

    public override void Init()
    {
        base.Init();
    }
    public override void OnLoad()
    {
        base.OnLoad();
        // Captured once so that each redraw can put the description back at its top after its text
        // and size change.
        themeContentVec = ThemeContent.transform.GetComponent<RectTransform>().anchoredPosition;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }
    #endregion override

    #region public method
    public void ShowDisplay(Theme theme)
    {
        _theme = theme;
        cardDatas.Clear();
        // Both reward images are hidden before the null check. A null theme therefore leaves the
        // panel with no reward prompt, while the previous texts stay as they were.
        _getReward.gameObject.SetActive(false);
        _alreadyReward.gameObject.SetActive(false);
        if (theme == null)
        {
            return;
        }

        ThemeName.text = theme.ThemeName;

        List<int> _allCards = theme.GetAllCards();
        List<int> _ownCards = theme.GetOwnCards();

        // With 3 of 10 cards owned this reads "3/10".
        CollectNum.text = _ownCards.Count.ToString() + "/" + _allCards.Count.ToString();

        // The unlock description is appended after blank lines only when the whole collection is
        // owned; otherwise a to-be-continued hint is shown. The check compares counts, so it
        // assumes the owned ids are a subset of all ids.
        if (_allCards.Count == _ownCards.Count)
        {
            ThemeContent.text = ToolUtils.Escaping(theme.DescInitial) + "\r\n \r\n \r\n " + ToolUtils.Escaping(theme.DescUnlock);
            ToDo.text = string.Empty;
        }
        else
        {
            ThemeContent.text = ToolUtils.Escaping(theme.DescInitial);
            ToDo.text = "未完待续...";
        }
        // Forces the fitter to resize now, so preferredHeight below reflects the new text.
        // Scrolling is turned on only when that height is greater than limitheight.
        ThemeContent.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        ThemeContent.transform.GetComponent<RectTransform>().anchoredPosition = themeContentVec;

        if (ThemeContent.preferredHeight > limitheight)
        {
            Rect.enabled = true;
        }
        else
        {
            Rect.enabled = false;
        }

        for (int i = 0; i < _allCards.Count; i++)
        {
            // A card is flagged owned when its id is in the owned list. An empty owned list marks
            // every card as unowned.
            if (_ownCards != null && _ownCards.Count != 0 && _ownCards.Contains(_allCards[i]))
            {
                OneCardGrid oneCardGrid = new OneCardGrid(_allCards[i], true);
                cardDatas.Add(oneCardGrid);
            }
            else
            {
                OneCardGrid oneCardGrid = new OneCardGrid(_allCards[i], false);
                cardDatas.Add(oneCardGrid);
            }
        }
        // The order comes from OneCardGrid's own comparison, and the grid is then rebuilt from the
        // sorted list.
        cardDatas.Sort();
        cardGridDy.SetDataProvider(cardDatas);
        cardGridDy.ResetUI();

        // Only the Havnot status shows the claim images. None and Already differ only in the award
        // icon sprite.
        switch (theme.Staus)
        {
            case ThemeType.None:
           
                _getReward.gameObject.SetActive(false);
                _alreadyReward.gameObject.SetActive(false);
                _awardIco.sprite = NoneSprite;
                break;
            case ThemeType.Havnot:

                _getReward.gameObject.SetActive(true);
                _alreadyReward.gameObject.SetActive(true);
                _awardIco.sprite = HavontSprite; 
                break;
            case ThemeType.Already:
                _getReward.gameObject.SetActive(false);
                _alreadyReward.gameObject.SetActive(false);
                _awardIco.sprite = AlreadySprite;
                break;
        }
    }
    #endregion public method

    private void Collect_Theme_Change_Notify()
    {
        List<Theme> themeDatas = Singleton<ProxyCollect>.Instance.GetThemeDatas();
        foreach (Theme theme in themeDatas)
        {
            // Matches by ThemeId so the view picks up the refreshed Theme object. If no theme
            // matches, the view stays unchanged.
            if (theme.ThemeId == _theme.ThemeId)
            {
                ShowDisplay(theme);
                break;
            }
        }
    }

    #region button event
    public void Invoke_Click()
    {
        // In the Havnot state a click sends the claim request. In every other state it opens a
        // preview of the theme's award items, passing two empty strings.
        if (_theme.Staus == ThemeType.Havnot)
        {
            Singleton<ProxyCollect>.Instance.MSG_GET_THEME_REWARD_REQ(_theme.ThemeId);
        }
        else
        {
            RewardDetailUI.Create(new List<ItemModel>() { _theme.GetAwardItems() },string.Empty,string.Empty);
        }
    }
    #endregion
}
