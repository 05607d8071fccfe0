/*
 * One colour button in the album's colour filter. A click flips its Toggle by hand and then tells
 * the owning PictorialColorPanel, which reads the new Toggle state to adjust the other colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictorialColorItem : MonoBehaviour
{
    [Header("筛选颜色")]
    public Define.CardColor CardColor;

    public Toggle Toggle;

    private PictorialColorPanel _colorPanel;

    public void SetManager(PictorialColorPanel panel)
    {
        _colorPanel = panel;
        GetComponent<Button>().onClick.AddListener(Invoke_Click);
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
