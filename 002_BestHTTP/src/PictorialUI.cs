/*
 * Acts as the card gallery screen and the hub for its four child panels. Those panels call this
 * class's Change methods to update one shared CollectCardFilter, and GetCardsByFilter reads the
 * filtered list back. AddListener, ReleaseListner, Init and OnLoad fan out to every child panel.
 * OnLoad gives each panel this object as its manager before loading it. Init also writes the
 * collection summary and the owned/total card count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PictorialUI : BaseUI {

    public PictorialColorPanel PictorialColorPanel;
    public PictorialCardsPagePanel PictorialCardsPagePanel;
    public PictorialScreenPanel PictorialScreenPanel;
    public PictorialFilterPanel PictorialFilterPanel;
    /// <summary>
    /// This single filter instance holds every criterion set by the child panels. GetCardsByFilter
    /// reads the combined result.
    /// </summary>
    private CollectCardFilter _cardFilter = new CollectCardFilter();
    public Text ThemeColNum;
    public Text CardNum;

    public override void AddListener() {
        base.AddListener();
        this.PictorialColorPanel.AddListener();
        this.PictorialCardsPagePanel.AddListener();
        this.PictorialScreenPanel.AddListener();
        this.PictorialFilterPanel.AddListener();
    }

    public override void ReleaseListner() {
        base.ReleaseListner();

        this.PictorialColorPanel.ReleaseListener();
        this.PictorialCardsPagePanel.ReleaseListener();
        this.PictorialScreenPanel.ReleaseListener();
        this.PictorialFilterPanel.ReleaseListener();
    }

    public override void Init() {
        base.Init();

        this.PictorialColorPanel.Init();
        this.PictorialCardsPagePanel.Init();
        this.PictorialScreenPanel.Init();
        this.PictorialFilterPanel.Init();

        ThemeColNum.text = Singleton<ProxyCollect>.Instance.GetCollectionFormart();
        // Shows owned cards over the total from GetCardNum. For example, 37 owned out of 100
        // counted config cards gives "37/100".
        CardNum.text = $"{Singleton<ProxyCollect>.Instance.CardList._value.Count}/{GetCardNum()}";
    }

    public override void OnLoad() {
        base.OnLoad();

        // Every panel receives its manager before any panel's OnLoad runs. The panels fetch their
        // PictorialUI in OnLoad.
        this.PictorialCardsPagePanel.SetManager(this);
        this.PictorialScreenPanel.SetManager(this);
        this.PictorialColorPanel.SetManager(this);
        this.PictorialFilterPanel.SetManager(this);

        this.PictorialCardsPagePanel.OnLoad();
        this.PictorialScreenPanel.OnLoad();
        this.PictorialColorPanel.OnLoad();
        this.PictorialFilterPanel.OnLoad();
    }

    public override void UpdateUI() {
        base.UpdateUI();
    }

    public List<Card> GetCardsByFilter() {
        return _cardFilter.GetByCustomList();
    }

    public List<int> GetColors() {
        return _cardFilter.Colors;
    }

    public void SetColors(List<int> colors) {
        _cardFilter.ChangeColor(colors);
    }

    public void ChangeGrade(int grade) {
        _cardFilter.ChangeGrade(grade);
    }

    public void ChangeCost(int cost) {
        _cardFilter.ChangeCost(cost);
    }

    public void ChangeJob(int job) {
        _cardFilter.ChangeJob(job);
    }

    public void ChangeHasCrads(bool isOn) {
        _cardFilter.ChangeHasCrads(isOn);
    }

    public void ChangeSell(bool isOn) {
        _cardFilter.ChangeSell(isOn);
    }

    public void ChangeDiamondCard(bool isOn) {
        _cardFilter.ChangeDiamondCard(isOn);
    }

    public void ChangeKeywords(string val) {
        _cardFilter.ChangeKeywords(val);
    }

    public void ChangeThemeKeywords(string val) {
        _cardFilter.ChangeThemeKeywords(val);
    }

    public void ChangeVersion(int version) {
        _cardFilter.ChangeVersion(version);
    }

    /// <summary>
    /// Forwards to the filter's ResetOverColor.
    /// </summary>
    public void Invoke_ResetData() {
        _cardFilter.ResetOverColor();
    }

    public void Invoke_OpenScreen(bool isOn) {
        if (isOn) {
            this.PictorialScreenPanel.OpenPanel();
        }
        else {
            this.PictorialScreenPanel.ClosePanel();
        }
    }

    /// <summary>
    /// Counts CardConfig entries whose derive field is not 1. With 120 entries of which 20 have
    /// derive == 1, the result is 100.
    /// </summary>
    private int GetCardNum() {
        int cardSum = 0;
        Dictionary<int, CardConfig.card> card_dict = CardConfig.GetDict();
        foreach (CardConfig.card card_config in card_dict.Values) {
            if (card_config.derive != 1) {
                cardSum++;
            }
        }
        return cardSum;
    }

    /// <summary>
    /// Closing this screen also closes CardTopicUI without removing it. UI_Close below closes only
    /// this screen.
    /// </summary>
    public override void Invoke_Close() {
        base.Invoke_Close();
        Singleton<UIManager>.Instance.CloseUI(UIType.CardTopicUI, false, false);
    }

    public void UI_Close() {
        base.Invoke_Close();
    }

    public void Invoke_CollectUI() {
        Singleton<UIManager>.Instance.OpenUI(UIType.CardTopicUI);
    }
}
