/*
 * Turns toggle and text input into filter changes on the parent CardFilterView. OnLoad wires the
 * grade, cost and job toggles under three transforms with closures that capture each toggle. A
 * toggle's position in its group plus one becomes the filter value, and switching off the last
 * active toggle sends 0. Opening the panel clears all toggles, the sell and diamond switches and
 * the keyword text, then replays the toggle handlers so the filter matches the cleared UI. Finish
 * swaps the screen button for the reset button when the filter is not at its default.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 筛选
 */
public class CardsScreenPanel : UISinglePanel {

	public Transform GradeToggleTrans;
	public Transform CostToggleTrans;
	public Transform JobToggleTrans;
	[Header("可出售开关")]
	public Toggle AllowSellToggle;
    [Header("钻石卡")]
    public Toggle DiamondCardTogggle;
	public InputField InputField;
	public GameObject NormalObj;
	public GameObject SellObj;
	public GameObject ScreenBtnObj;
	public GameObject ScreenResetBtnObj;

	/// <summary>
	/// Filled in OnLoad. ResetScreenPanel reads their Length, so OnLoad has to run before the panel
	/// is opened.
	/// </summary>
	private Toggle[] _gradeToggles;
	private Toggle[] _costToggles;
	private Toggle[] _jobToggles;

	private CardFilterView _cardFilterView;

	public override void Init() {
		base.Init();
		// 需要给某个toggle设置值后，所有的toggle判断为false，不触发相应事件，并采用默认的条件
		gameObject.SetActive(false);
		
	}

	public override void OnLoad() {
		base.OnLoad();
		// Looked up through the parents, so this panel has to sit under the object that carries
		// CardFilterView.
		_cardFilterView = GetComponentInParent<CardFilterView>();
        DiamondCardTogggle.isOn = false;
		AllowSellToggle.onValueChanged.AddListener(Invoke_AllowSell);
        DiamondCardTogggle.onValueChanged.AddListener(Invoke_DiamondCard);
		InputField.onValueChanged.AddListener(Invoke_Input);

		_gradeToggles = GradeToggleTrans.GetComponentsInChildren<Toggle>();
		if (_gradeToggles != null) {
			for (int i = 0, imax = _gradeToggles.Length; i < imax; i++) {
				// Copied into a local so each closure keeps its own toggle instead of sharing the
				// loop variable.
				Toggle toggle = _gradeToggles[i];
				_gradeToggles[i].onValueChanged.AddListener((bool isOn) => {
					Invoke_Grade(toggle, isOn);
				});
			}
		}
		_costToggles = CostToggleTrans.GetComponentsInChildren<Toggle>();
		if (_costToggles != null) {
			for (int i = 0, imax = _costToggles.Length; i < imax; i++) {
				Toggle toggle = _costToggles[i];
				_costToggles[i].onValueChanged.AddListener((bool isOn) => {
					Invoke_Cost(toggle, isOn);
				});
			}
		}
		_jobToggles = JobToggleTrans.GetComponentsInChildren<Toggle>();
		if (_jobToggles != null) {
			for (int i = 0, imax = _jobToggles.Length; i < imax; i++) {
				Toggle toggle = _jobToggles[i];
				_jobToggles[i].onValueChanged.AddListener((bool isOn) => {
					Invoke_Job(toggle, isOn);
				});
			}
		}
	}

	public override void OpenPanel(bool forceInit = true) {
		base.OpenPanel(forceInit);
		ResetScreenPanel();
	}

	//单选组件，当其中组件由选中的true切换到选中的false时，触发
	private bool IsToggleOff(Toggle[] toggles) {
		// Returns true when no toggle in the group is on, and also for a null or empty array.
		// Example: switching off the only active toggle of three gives true.
		bool result = true;
		if (toggles != null && toggles.Length > 0) {
			foreach (Toggle toggle in toggles) {
				if (toggle.isOn) {
					result = false;
					break;
				}
			}
		}
		return result;
	}

	public void SetSellStatus() {
		// Setting isOn fires the sell listener when the value changes, so the filter's sell flag
		// is switched on too.
		AllowSellToggle.isOn = true;
		NormalObj.SetActive(false);
		SellObj.SetActive(true);
	}
	#region 筛选界面相关
    /*出现卡牌筛选的bug,筛选之后再去背包查询会出现卡牌没有的情况*/
	private void ResetScreenPanel() {		
		//品阶
        for (int i = 0, imax = _gradeToggles.Length; i < imax; i++)
        {
            // Clearing isOn fires Invoke_* only for toggles that were on; the loops below call
            // every handler anyway.
            _gradeToggles[i].isOn = false;
        }
		//费用
        for (int i = 0, imax = _costToggles.Length; i < imax; i++)
        {
            _costToggles[i].isOn = false;
        }
		//职业
        for (int i = 0, imax = _jobToggles.Length; i < imax; i++)
        {
            _jobToggles[i].isOn = false;
        }

		//要刷新n次，会浪费额外次数，全局刷新一次即可
		if (_gradeToggles.Length > 0) {
			_gradeToggles[_gradeToggles.Length - 1].isOn = false;
		}
		// Replaying each handler with its now-false state sends 0 to the filter once the whole
		// group is off.
		for (int i = 0, imax = _gradeToggles.Length; i < imax; i++) {
			Invoke_Grade(_gradeToggles[i], _gradeToggles[i].isOn);
        }
		if (_costToggles.Length > 0) {
			_costToggles[0].isOn = false;
		}
		for (int i = 0, imax = _costToggles.Length; i < imax; i++) {
			Invoke_Cost(_costToggles[i], _costToggles[i].isOn);
		}
		if (_jobToggles.Length > 0) {
			_jobToggles[0].isOn = false;
		}
		for (int i = 0, imax = _jobToggles.Length; i < imax; i++) {
			Invoke_Job(_jobToggles[i], _jobToggles[i].isOn);
		}

		// These setters fire their listeners when the value changes, and clearing the text sends
		// an empty keyword through Invoke_Input.
		AllowSellToggle.isOn = false;
        DiamondCardTogggle.isOn = false;
		InputField.text = string.Empty;

		NormalObj.SetActive(true);
		SellObj.SetActive(false);
	}

	
	public void Invoke_Grade(Toggle toggle,bool isOn)
    {
		if (isOn) {
			// Example: switching on the third grade toggle gives index 2, which sends grade 3.
			int index = System.Array.IndexOf(_gradeToggles, toggle);
			if (index > -1) {
				_cardFilterView.ChangeGrade(index + 1);
			}
		} else {
			bool isToggleOff = IsToggleOff(_gradeToggles);
			if (isToggleOff) {
				_cardFilterView.ChangeGrade(0);
			}
		}
	}
	public void Invoke_Cost(Toggle toggle, bool isOn) {
		int index = System.Array.IndexOf(_costToggles, toggle);
        // Only toggles after the first are recolored, white when on and gray when off; the first
        // keeps its own color.
        if (index > 0)
        {
            ToolUtils.SetColor(toggle.gameObject, isOn ? ToolUtils.UIWhiteColor : ToolUtils.UIGrayColor);
        }
		if (isOn) {
			if (index > -1) {
                int cost = index + 1;
                _cardFilterView.ChangeCost(cost);
			}
		} else {
			bool isToggleOff = IsToggleOff(_costToggles);
			// 0 is sent only once the whole group is off, so moving from one cost toggle to
			// another does not clear the cost in between.
			if (isToggleOff) {
				_cardFilterView.ChangeCost(0);
			}
		}
    }

	public void Invoke_Job(Toggle toggle, bool isOn) {
		if (isOn) {
			int index = System.Array.IndexOf(_jobToggles, toggle);
			if (index > -1) {
				_cardFilterView.ChangeJob(index + 1);
			}
		} else {
			bool isToggleOff = IsToggleOff(_jobToggles);
			if (isToggleOff) {
				_cardFilterView.ChangeJob(0);
			}
		}
	}

	public void Invoke_Input(string val) {
		_cardFilterView.ChangeKeywords(val);
	}

	public void Invoke_HasCards(bool isOn) {
		_cardFilterView.ChangeHasCrads(isOn);
	}

	public void Invoke_AllowSell(bool isOn) {
		_cardFilterView.ChangeSell(isOn);
	}

    public void Invoke_DiamondCard(bool isOn)
    {
        _cardFilterView.ChangeDiamondCard(isOn);
    }

	public void Invoke_ResetPanel() {
		ResetScreenPanel();
	}

	public void Invoke_Finish() {
		// When the view reports a non-default filter, the screen button is hidden and the reset
		// button shown; the panel closes either way.
		if (!_cardFilterView.IsDefaultIngoreHasCards()) {
			if (ScreenBtnObj != null) {
				ScreenBtnObj.SetActive(false);
			}
			if (ScreenResetBtnObj != null) {
				ScreenResetBtnObj.SetActive(true);
			}
		}
		ClosePanel(false);
	}
	#endregion
}
