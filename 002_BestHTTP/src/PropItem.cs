/*
 * Shows an integer price as text on the attached label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropItem : MonoBehaviour
{
    public Text Price;
    public void SetData(int _price)
    {
        Price.text = _price + "";
    }
}
