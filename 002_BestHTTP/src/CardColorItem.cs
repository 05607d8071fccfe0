/*
 * A single color filter button that flips its own Toggle when clicked and then reports to its
 * CardColorPanel. The panel reads the toggle after the flip, so its rules see the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardColorItem : MonoBehaviour
{
    [Header("筛选颜色")]
    public Define.CardColor CardColor;
    public Toggle Toggle;

    private CardColorPanel _colorPanel;

    public void SetManager(CardColorPanel panel)
    {
        _colorPanel = panel;
        // Clicks reach Invoke_Click only after the panel has registered this item through this
        // method.
        this.GetComponent<Button>().onClick.AddListener(Invoke_Click);
    }

    public void Invoke_Click()
    {
        if (Toggle.isOn)
        {
            ToggleOff();
        }
        else
        {
            ToggleOn();
        }
        if (_colorPanel != null)
        {
            _colorPanel.OnItemClick(this);
        }
    }

    public void ToggleOn()
    {
        Toggle.isOn = true;
    }

    public void ToggleOff()
    {
        Toggle.isOn = false;
    }
}
