/*
 * Wraps a UI Slider with a title and a live value label. Init stores a value and range, and the
 * first Update after Init applies them to the slider a second time. Each frame the label is
 * refreshed from the slider's current value. Callers such as CameraTestUI read the current
 * position every frame through ProvideValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderItem : MonoBehaviour
{
    public Text TitleTxt;
    public Slider Slider;
    public Text CurText;

    private float _minValue;
    private float _maxValue;
    private float _curValue;
    public bool CurValueInt;
    private bool _init;
    
    public void Init(string titleTxt,float curValue,float minValue,float maxValue)
    {
        if (TitleTxt != null)
        {
            TitleTxt.text = titleTxt;
        }
        
        _minValue = minValue;
        _maxValue = maxValue;
        _curValue = curValue;
        Slider.value = _curValue;
        Slider.minValue = _minValue;
        Slider.maxValue = _maxValue;
        // Clearing _init makes the next Update write the stored value and range to the slider
        // again.
        _init = false;
    } 

    public float ProvideValue()
    {
        return Slider.value;
    }

    private void Update()
    {
        if (!_init)
        {
            Slider.value = _curValue;
            Slider.minValue = _minValue;
            Slider.maxValue = _maxValue;
            _init = true;
        }
        
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (CurText != null)
        {
            if (CurValueInt)
            {
                // With CurValueInt set, the label shows the value truncated toward zero; otherwise
                // it shows the full float text.
                CurText.text = ((int)Slider.value).ToString();
            }
            else
            {
                CurText.text = Slider.value.ToString();
            }
        }
    }
}
