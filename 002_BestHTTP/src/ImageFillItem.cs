/*
 * Displays a value as an image fill bar with a title and a numeric label. Init stores the range
 * and sets the fill to the value divided by the maximum, e.g. 50 with a maximum of 200 fills 0.25.
 * The first Update after Init applies the fill again, and every Update refreshes the label from
 * the raw value. ProvideValue returns the fill fraction, not the raw value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ImageFillItem : MonoBehaviour
{
    public Text TitleTxt;
    public Image Image;
    public TextMeshProUGUI CurText;

    private float _minValue;
    private float _maxValue;
    private float _curValue;
    /// <summary>
    /// Raw value shown in the label, kept apart from the 0 to 1 fill fraction.
    /// </summary>
    private float _curValueReally;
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
        _init = false;
        UpdateData(curValue);
    } 

    public void UpdateData(float curValue)
    {
        // The fill is relative to the maximum only; the minimum is not subtracted.
        _curValue = curValue / _maxValue;
        _curValueReally = curValue;
        Image.fillAmount = _curValue;
    }

    public float ProvideValue()
    {
        return Image.fillAmount;
    }

    private void Update()
    {
        if (!_init)
        {
            Image.fillAmount = _curValue;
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
                // With CurValueInt set, the label truncates toward zero, so 3.9 shows 3.
                CurText.text = ((int)_curValueReally).ToString();
            }
            else
            {
                CurText.text = _curValueReally.ToString();
            }
        }
    }
}
