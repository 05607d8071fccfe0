/*
 * Hosts a tabbed settings screen in which the toggle at index i under ToggleParent shows
 * UIPanels[i]. OnLoad collects the toggles and calls OnLoad on every panel. Listener setup and
 * release are forwarded to all panels, and Init selects the first tab. Closing checks the first
 * panel for unsaved changes before leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUI : BaseUI
{
    [Header("Toggle组件绑定")]
    public Transform ToggleParent;

    [Header("UIsinglePanel组件")]
    public UISinglePanel[] UIPanels;

    private Toggle[] _toggles;
    public override void AddListener()
    {
        base.AddListener();

        for (int i = 0, iMax = UIPanels.Length; i < iMax; i++)
        {
            UISinglePanel item = UIPanels[i];
            item.AddListener();
        }
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        for (int i = 0, iMax = UIPanels.Length; i < iMax; i++)
        {
            UISinglePanel item = UIPanels[i];
            item.ReleaseListener();
        }
    }

    public override void Init()
    {
        base.Init();

        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Toggle order here is hierarchy order and must match the UIPanels order, because
        // Invoke_Toggle pairs toggles and panels by index.
        _toggles = ToggleParent.GetComponentsInChildren<Toggle>();
        if (_toggles != null)
        {
            for (int i = 0, iMax = _toggles.Length; i < iMax; i++)
            {
                Toggle toggle = _toggles[i];
                _toggles[i].onValueChanged.AddListener((bool isOn) =>
                {
                    Invoke_Toggle(toggle, isOn);
                }
                );
            }
        }

        if (UIPanels != null)
        {
            for (int i = 0, iMax = UIPanels.Length; i < iMax; i++)
            {
                UISinglePanel item = UIPanels[i];
                item.OnLoad();
            }
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        _toggles[0].isOn = true;
        // This call is made directly because setting isOn to the value it already has does not
        // raise onValueChanged.
        Invoke_Toggle(_toggles[0], _toggles[0].isOn);
    }

    public void Invoke_Toggle(Toggle toggle, bool isOn)
    {
        // Off events are ignored. All panels are hidden first, then only the matching one is shown
        // and initialized again. A toggle whose index has no panel leaves every panel hidden.
        if (isOn)
        {
            int idx = System.Array.IndexOf(_toggles, toggle);
            if (idx > -1)
            {
                for (int i = 0, iMax = UIPanels.Length; i < iMax; i++)
                {
                    UIPanels[i].gameObject.SetActive(false);
                    if (i == idx)
                    {
                        UIPanels[i].gameObject.SetActive(true);
                        UIPanels[i].Init();
                    }
                }
            }
        }
    }

    public void Invoke_ClickXX()
    {
        // UIPanels[0] is expected to be the SystemSetPanel; if it is not, the screen closes with
        // no check. Confirming saves the settings, declining restores the stored data with Set(),
        // and both paths close.
        SystemSetPanel SystemSet  =　UIPanels[0] as SystemSetPanel;
        if (SystemSet != null && SystemSet.JudeChangeMessage())
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.QualityChange, TextUtil.OK, TextUtil.Cancel, () => {
				SystemSet.SaveSetMessaage();
				Invoke_Close();
            }, () =>{
				Singleton<ProxyUser>.Instance.QualitySettingData.Set();
				Invoke_Close();
			});
        }
        else
        {
			Invoke_Close();
		}
    }
}
