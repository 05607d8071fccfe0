/*
 * Hosts the personal-store screen with two tabs: tab 1 shows ChamberStoresPanel with the search
 * and reset buttons, and tab 2 shows MyStoreMessagePanel. OnLoad builds both tab toggles from a
 * template and wires each to ToggleChanged with its key. It must therefore run before UpdateUI,
 * ViewSelfStore or the store-cards message index _toggles. Init loads the player and own-shop
 * data, may show a one-time tip, then UpdateUI opens tab 1. Listener registration is forwarded to
 * both child panels and undone in the same pairing on release.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PersonalStoreUI : BaseUI
{
    public MyStoreMessagePanel MyStoreMessagePanel;
    public ChamberStoresPanel ChamberStoresPanel;
    public GameObject TabToggleObj;
    public ToggleGroup TabToggleGroup;
    public Sprite[] TabToggleSprites;
    public Transform SearchTrans;
    public Transform ResetTrans;

    private ShopLabel _shopLabel;//页索引
    private DBPlayerData playerData;
    private List<PersonShop> datas;
    private PersonShop _mypersonShop;
    private ParameterConfig.parameter _parameter;

    private List<Toggle> _toggles = new List<Toggle>();
    /// <summary>
    /// Maps a tab key to its localized label; keys 1 and 2 also pick the sprite at key - 1.
    /// </summary>
    private Dictionary<int, string> TogDict = new Dictionary<int, string>();

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_STORE.UPDTATE_STORE_CARDS.ToString(), Update_MyStore_Card_Notify);

        MyStoreMessagePanel.AddListener();
        ChamberStoresPanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_STORE.UPDTATE_STORE_CARDS.ToString(), Update_MyStore_Card_Notify);

        MyStoreMessagePanel.ReleaseListener();
        ChamberStoresPanel.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();

        _parameter = ParameterConfig.FindparameterById(707);

        playerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        PersonShop personShop = Singleton<ProxyStore>.Instance.GetMyShopData();

        // The tip shows when the player has a shop, Beoverdue returns false for its end time, and
        // the StoreState preference is not yet 2. Storing 2 keeps it from showing again on later
        // openings.
        if (personShop != null && !ToolUtils.Beoverdue(personShop.EndTime) && PlayerPrefs.GetInt("StoreState") != 2)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1249"));
            PlayerPrefs.SetInt("StoreState", 2);
        }

        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Dictionary.Add throws on a duplicate key, so OnLoad can run only once per instance.
        TogDict.Add(1, LanguageConfig.Get("A1183"));
        TogDict.Add(2, LanguageConfig.Get("B1084"));

        foreach (var item in TogDict)
        {
            //生成卡池分类菜单按钮
            GameObject toggleObj = ToolUtils.AddChild(TabToggleGroup.gameObject, TabToggleObj);
            toggleObj.gameObject.SetActive(true);
            Toggle tog = toggleObj.GetComponent<Toggle>();
            tog.isOn = false;
            // The lambda captures item, so each toggle calls ToggleChanged with its own key.
            tog.onValueChanged.AddListener((bool isOn) =>
            {
                ToggleChanged(item.Key, isOn);
            });
            _toggles.Add(tog);

            if(item.Key == 1)
            {
                tog.transform.Find("TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = LanguageConfig.Get("A1183");
                tog.transform.Find("normal/TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = LanguageConfig.Get("A1183");
            }
            else if(item.Key == 2)
            {
                tog.transform.Find("TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = LanguageConfig.Get("B1084");
                tog.transform.Find("normal/TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = LanguageConfig.Get("B1084");
            }

            // Key 1 uses sprite 0 and key 2 uses sprite 1, so TabToggleSprites needs at least two
            // entries.
            tog.transform.Find("Icon").GetComponent<Image>().sprite = TabToggleSprites[item.Key - 1];
            tog.transform.Find("normal/Icon").GetComponent<Image>().sprite = TabToggleSprites[item.Key - 1];
        }

        MyStoreMessagePanel.SetManager(this);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Setting isOn fires the listener only when the value changes, so ToggleChanged is also
        // called directly. When the value does change, ChamberStoresPanel.Init runs twice.
        _toggles[0].isOn = true;
        ToggleChanged(1, true);
    }

    public void ToggleChanged(int index,bool isOn)
    {
        if (isOn)
        {
            // The chosen panel is activated before its Init, so it is already active while it
            // fills.
            ShowContent(index);

            if(index == 1)
            {
                ChamberStoresPanel.Init();
            }
            else if(index == 2)
            {
                MyStoreMessagePanel.Init();
            }
        }
    }

    public void Invoke_OpenSystemStore()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.OfficialShopUI);
    }

    private void ShowContent(int index)
    {
        ChamberStoresPanel.gameObject.SetActive(index == 1);
        MyStoreMessagePanel.gameObject.SetActive(index == 2);
        ShowBtn(index == 1);
    }

    private void ShowBtn(bool isShow)
    {
        SearchTrans.gameObject.SetActive(isShow);
        ResetTrans.gameObject.SetActive(isShow);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // ProxyStore.timestamp is reset to -1 only when _shopLabel differs from its default value.
        if (_shopLabel != default(ShopLabel))
        {
            Singleton<ProxyStore>.Instance.timestamp = -1;
        }
    }

    public void ViewSelfStore()
    {
        _toggles[1].isOn = true;
        ToggleChanged(2, true);
    }

    /// <summary>
    /// Like ViewSelfStore, the store-cards message switches to tab 2 and re-runs
    /// MyStoreMessagePanel.Init, whether or not that tab was already on.
    /// </summary>
    private void Update_MyStore_Card_Notify()
    {
        _toggles[1].isOn = true;
        ToggleChanged(2, true);
    }
}
