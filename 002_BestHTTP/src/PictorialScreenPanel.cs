/*
 * Presents the detailed card filter: grade, cost and job toggle groups, plus owned-cards, sellable
 * and diamond-card switches and a keyword box. Every change goes through a handler to the owning
 * PictorialUI, which updates its shared card filter. A toggle's position in its group becomes the
 * filter value (index + 1), and 0 is sent once a whole group is off. ResetScreenPanel returns
 * every control to its default and re-sends each group's value, and Invoke_Finish closes the panel
 * by switching off the filter bar's toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictorialScreenPanel : UISinglePanel {
    public Transform GradeToggleTrans;
    public Transform CostToggleTrans;
    public Transform JobToggleTrans;

    public Toggle NotHaveCardsToggle;

    [Header("可出售开关")]
    public Toggle AllowSellToggle;

    [Header("钻石卡")]
    public Toggle DiamondCardTogggle;

    public InputField InputField;


    public GameObject NormalObj;
    public GameObject SellObj;

    private Toggle[] _gradeToggles;
    private Toggle[] _costToggles;
    private Toggle[] _jobToggles;

    private PictorialUI _pictorialUI;

    /// <summary>
    /// The panel starts hidden and is shown through PictorialUI.Invoke_OpenScreen.
    /// </summary>
    public override void Init() {
        base.Init();
        this.gameObject.SetActive(false);
    }

    public override void OnLoad() {
        base.OnLoad();
        _pictorialUI = this._baseUI as PictorialUI;

        // This is set before the listener is added below, so it does not push a diamond-card
        // change into the filter during load.
        DiamondCardTogggle.isOn = false;

        NotHaveCardsToggle.onValueChanged.AddListener(Invoke_HasCards);

        AllowSellToggle.onValueChanged.AddListener(Invoke_AllowSell);

        DiamondCardTogggle.onValueChanged.AddListener(Invoke_DiamonCard);


        InputField.onValueChanged.AddListener(Invoke_Input);

        // The order of children under each group transform defines the values sent to the filter.
        // The first child maps to 1, the second to 2, and so on.
        _gradeToggles = GradeToggleTrans.GetComponentsInChildren<Toggle>();
        if (_gradeToggles != null) {
            for (int i = 0, max = _gradeToggles.Length; i < max; i++) {
                // The toggle is copied to a local so each closure reports its own toggle.
                Toggle toggle = _gradeToggles[i];
                _gradeToggles[i].onValueChanged.AddListener(delegate (bool isOn) {
                    Invoke_Grade(toggle, isOn);
                });
            }
        }


        _costToggles = CostToggleTrans.GetComponentsInChildren<Toggle>();
        if (_costToggles != null) {
            for (int i = 0, max = _costToggles.Length; i < max; i++) {
                Toggle toggle = _costToggles[i];
                _costToggles[i].onValueChanged.AddListener(delegate (bool isOn) {
                    this.Invoke_Cost(toggle, isOn);
                });
            }
        }

        _jobToggles = JobToggleTrans.GetComponentsInChildren<Toggle>();
        if (_jobToggles != null) {
            for (int i = 0, max = _jobToggles.Length; i < max; i++) {
                Toggle toggle = _jobToggles[i];
                _jobToggles[i].onValueChanged.AddListener(delegate (bool isOn) {
                    Invoke_Job(toggle, isOn);
                });
            }
        }
    }

    /// <summary>
    /// Treats a null or empty array as all off.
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
    /// Turning AllowSellToggle on fires Invoke_AllowSell when the value changes, so the filter
    /// switches to sellable cards. The panel then swaps to the sell layout.
    /// </summary>
    public void SetSellStatus() {
        AllowSellToggle.isOn = true;
        NormalObj.SetActive(false);
        SellObj.SetActive(true);
    }

    public void ResetScreenPanel() {
        // Switching toggles off fires their handlers only for those that were on.
        for (int i = 0, max = _gradeToggles.Length; i < max; i++) {
            _gradeToggles[i].isOn = false;
        }
        for (int i = 0, max = _costToggles.Length; i < max; i++) {
            _costToggles[i].isOn = false;
        }
        for (int i = 0, max = _jobToggles.Length; i < max; i++) {
            _jobToggles[i].isOn = false;
        }
        if (_gradeToggles.Length > 0) {
            _gradeToggles[_gradeToggles.Length - 1].isOn = false;
        }
        // Each grade handler is called directly so ChangeGrade(0) reaches the filter even when no
        // toggle changed state.
        for (int i = 0, max = _gradeToggles.Length; i < max; i++) {
            Invoke_Grade(_gradeToggles[i], _gradeToggles[i].isOn);
        }
        if (_gradeToggles.Length > 0) {
            _gradeToggles[_gradeToggles.Length - 1].isOn = false;
        }
        for (int i = 0, max = _gradeToggles.Length; i < max; i++) {
            Invoke_Grade(_gradeToggles[i], _gradeToggles[i].isOn);
        }
        if (_costToggles.Length > 0) {
            _costToggles[0].isOn = false;
        }
        // The same forced re-send is done for cost and job, giving each group value 0 when all its
        // toggles are off.
        for (int i = 0, max = _costToggles.Length; i < max; i++) {
            Invoke_Cost(_costToggles[i], _costToggles[i].isOn);
        }
        if (_jobToggles.Length > 0) {
            _jobToggles[0].isOn = false;
        }
        for (int i = 0, max = _jobToggles.Length; i < max; i++) {
            Invoke_Job(_jobToggles[i], _jobToggles[i].isOn);
        }

        // These assignments go through the toggles' listeners whenever the value changes. The
        // owned-cards filter ends up on and the sell and diamond filters off.
        NotHaveCardsToggle.isOn = true;
        AllowSellToggle.isOn = false;
        DiamondCardTogggle.isOn = false;

        // Clearing the text fires Invoke_Input, which empties the keyword filter.
        InputField.text = string.Empty;

        NormalObj.SetActive(true);
        SellObj.SetActive(false);
    }

    public void Invoke_Grade(Toggle toggle, bool isOn) {
        if (isOn) {
            int idx = System.Array.IndexOf(_gradeToggles, toggle);
            if (idx > -1) {
                _pictorialUI.ChangeGrade(idx + 1);
            }
        }
        else {
            bool isAllOff = IsToggleOff(_gradeToggles);
            if (isAllOff) {
                _pictorialUI.ChangeGrade(0);
            }
        }
    }

    /// <summary>
    /// Toggles after the first are tinted white when on and gray when off. The first cost toggle
    /// keeps its own colors. When on, the value sent is idx + 1, so index 3 sends cost 4.
    /// </summary>
    public void Invoke_Cost(Toggle toggle, bool isOn) {
        int idx = System.Array.IndexOf(_costToggles, toggle);
        if (idx > 0) {
            ToolUtils.SetColor(toggle.gameObject, isOn ? ToolUtils.UIWhiteColor : ToolUtils.UIGrayColor);
        }

        if (isOn) {
            if (idx > -1) {
                int cost = idx;
                _pictorialUI.ChangeCost(cost + 1);
            }
        }
        else {
            bool isAllOff = IsToggleOff(_costToggles);
            if (isAllOff) {
                _pictorialUI.ChangeCost(0);
            }
        }
    }

    public void Invoke_Job(Toggle toggle, bool isOn) {
        if (isOn) {
            int idx = System.Array.IndexOf(_jobToggles, toggle);
            if (idx > -1) {
                _pictorialUI.ChangeJob(idx + 1);
            }
        }
        else {
            bool isAllOff = IsToggleOff(_jobToggles);
            if (isAllOff) {
                _pictorialUI.ChangeJob(0);
            }
        }
    }

    public void Invoke_Input(string val) {
        _pictorialUI.ChangeKeywords(val);
    }

    public void Invoke_HasCards(bool isOn) {
        _pictorialUI.ChangeHasCrads(isOn);
    }
    public void Invoke_AllowSell(bool isOn) {
        _pictorialUI.ChangeSell(isOn);
    }
    public void Invoke_DiamonCard(bool isOn) {
        _pictorialUI.ChangeDiamondCard(isOn);
    }

    /// <summary>
    /// Turning off the filter bar's FilterTog fires its listener, which reaches
    /// Invoke_OpenScreen(false) and closes this panel.
    /// </summary>
    public void Invoke_Finish() {
        PictorialUI baseUI = this._baseUI as PictorialUI;
        baseUI.PictorialFilterPanel.FilterTog.isOn = false;
    }
}
