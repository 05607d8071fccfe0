/*
 * Builds and drives the card gallery's top filter bar: a version dropdown, a keyword search box, a
 * toggle that opens the detailed screen panel and a two-option way selector. OnLoad clones one
 * version toggle per edition config entry from a template under TogTrans, then wires every toggle
 * and the input field to handlers. The handlers forward choices to the owning PictorialUI, which
 * holds the actual filter state. Init must run after OnLoad, because it walks verTogs and calls
 * the handlers, which use _pictorialUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PictorialFilterPanel : UISinglePanel {
    public Toggle FilterTog;
    public Transform TogTrans;
    public Text VersionTxt;
    public InputField SearchInputField;
    public Toggle VersionTog;
    public Toggle WayTog;
    public Transform WayTrans;
    public Text WayText;

    private Toggle[] verTogs;

    private bool isWay = true;
    private Toggle[] wayTogs;

    private PictorialUI _pictorialUI;

    public override void OnLoad() {
        base.OnLoad();
        _pictorialUI = this._baseUI as PictorialUI;

        // The first Toggle under TogTrans, inactive ones included, is the template that each
        // version toggle is cloned from.
        Toggle tog = TogTrans.GetComponentInChildren<Toggle>(true);
        Dictionary<int, CardCollectEditionConfig.cardcollectedition> cardedition_dict = CardCollectEditionConfig.GetDict();
        foreach (CardCollectEditionConfig.cardcollectedition cardedition_config in cardedition_dict.Values) {
            GameObject tag = Object.Instantiate(tog.gameObject) as GameObject;
            // The label text comes from the edition config id, while Invoke_Version later maps by
            // position in verTogs. So the clone order here must match ids 1, 2, 3 and so on.
            tag.transform.Find("Text").GetComponent<Text>().text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardCollectEditionConfig, cardedition_config.id));
            tag.SetActive(true);
            tag.transform.SetParentAndReset(TogTrans);
        }

        // The index in this array decides the version number sent to the filter. For example, the
        // third toggle (index 2) selects version 3.
        verTogs = TogTrans.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < verTogs.Length; ++i) {
            // The loop variable is copied into a local so that each listener captures its own
            // toggle, not a shared one.
            Toggle toggle = verTogs[i];
            toggle.onValueChanged.AddListener(delegate (bool isOn) {
                Invoke_Version(toggle, isOn);
            });
        }

        SearchInputField.onValueChanged.AddListener(Invoke_Input);
        FilterTog.onValueChanged.AddListener(delegate (bool isOn) {
            this.Invoke_OpenScreen(FilterTog, isOn);
        });
        VersionTog.onValueChanged.AddListener(delegate (bool isOn) {
            this.Invoke_OpenVersion(VersionTog, isOn);
        });

        wayTogs = WayTrans.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < wayTogs.Length; ++i) {
            // The per-iteration copy lets each way listener report its own toggle.
            Toggle toggle = wayTogs[i];
            toggle.onValueChanged.AddListener(delegate (bool isOn) {
                Invoke_SelWay(toggle, isOn);
            });
        }
        WayTog.onValueChanged.AddListener(delegate (bool isOn) {
            this.Invoke_Way(WayTog, isOn);
        });
    }

    public override void AddListener() {
        base.AddListener();
    }

    public override void ReleaseListener() {
        base.ReleaseListener();
    }

    public override void Init() {
        base.Init();

        // Unity Toggles only raise onValueChanged when the value actually changes. So the handlers
        // are called explicitly below to force the closed state even if the toggles were already
        // off.
        VersionTog.isOn = false;
        FilterTog.isOn = false;

        VersionTxt.text = "版本";

        Invoke_OpenScreen(FilterTog, FilterTog.isOn);
        Invoke_OpenVersion(VersionTog, VersionTog.isOn);
        // Switching each version toggle off fires Invoke_Version for any that were on. Once the
        // last one is off, the filter version resets to 0 and the caption resets.
        foreach (Toggle toggle in verTogs) {
            toggle.isOn = false;
        }
    }

    public override void UpdateUI() {
        base.UpdateUI();
    }

    /// <summary>
    /// An on event selects version idx + 1, shows its localized name and collapses the dropdown. An
    /// off event resets to version 0 only when no version toggle remains on.
    /// </summary>
    public void Invoke_Version(Toggle toggle, bool isOn) {
        if (isOn) {
            int idx = System.Array.IndexOf(verTogs, toggle);
            if (idx > -1) {
                _pictorialUI.ChangeVersion(idx + 1);
                VersionTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardCollectEditionConfig, idx + 1));
                TogTrans.gameObject.SetActive(false);
            }
        }
        else {
            bool isAllOff = IsToggleOff(verTogs);
            if (isAllOff) {
                VersionTxt.text = "版本";
                _pictorialUI.ChangeVersion(0);
                TogTrans.gameObject.SetActive(false);
            }
        }
    }

    public void Invoke_Way(Toggle toggle, bool isOn) {
        WayTrans.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// Index 0 picks the first option and sets isWay true. Any other index picks the second option.
    /// The list then collapses.
    /// </summary>
    public void Invoke_SelWay(Toggle toggle, bool isOn) {
        int idx = System.Array.IndexOf(wayTogs, toggle);
        if (idx > -1) {
            WayText.text = idx == 0 ? "主题" : "单卡";
            isWay = idx == 0;
            WayTrans.gameObject.SetActive(false);
        }
    }

    public void Invoke_Input(string val) {
        _pictorialUI.ChangeKeywords(val);
    }

    /// <summary>
    /// Returns true for a null or empty array as well as when every toggle is off.
    /// </summary>
    private bool IsToggleOff(Toggle[] toggles) {
        bool isAllOff = true;
        if (toggles != null && toggles.Length > 0) {
            foreach (Toggle toggle in toggles) {
                if (toggle.isOn) {
                    isAllOff = false;
                    break;
                }
            }
        }

        return isAllOff;
    }

    /// <summary>
    /// Forwarded to PictorialUI, which opens or closes the PictorialScreenPanel.
    /// </summary>
    public void Invoke_OpenScreen(Toggle toggle, bool isOn) {
        _pictorialUI.Invoke_OpenScreen(isOn);
    }

    public void Invoke_OpenVersion(Toggle toggle, bool isOn) {
        TogTrans.gameObject.SetActive(isOn);
    }
}
