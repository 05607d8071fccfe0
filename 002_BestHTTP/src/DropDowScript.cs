/*
 * Wires a dropdown built from toggles: ClickTog shows or hides the option container TogTrans. Each
 * option toggle under it shows or hides the container to match its own state and copies its child
 * label into SelText. Start turns the first option on, so it is selected by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropDowScript : MonoBehaviour
{
    public Transform TogTrans;
    public Toggle ClickTog;
    public Text SelText;

    Toggle[] opTogs;

    void Awake()
    {
        opTogs = TogTrans.GetComponentsInChildren<Toggle>();
        foreach (Toggle t in opTogs)
        {
            Toggle tog = t;
            t.onValueChanged.AddListener((bool isOn) => {
                Invoke_Selection(tog, isOn);
            });
        }
        ClickTog.onValueChanged.AddListener((bool isOn) => {
            Invoke_Click(ClickTog, isOn);
        });
    }

    void Start()
    {
        opTogs[0].isOn = true;
    }

    public void Invoke_Selection(Toggle toggle, bool isOn)
    {
        TogTrans.gameObject.SetActive(isOn);
        // Each option needs a child named "Text" with a Text component, or Find returns null here.
        SelText.text = toggle.transform.Find("Text").GetComponent<Text>().text;
    }

    public void Invoke_Click(Toggle toggle, bool isOn)
    {
        TogTrans.gameObject.SetActive(isOn);
    }
}
