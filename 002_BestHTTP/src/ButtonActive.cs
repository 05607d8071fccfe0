/*
 * Stops repeated clicks: each click disables the button and re-enables it 0.5 seconds later
 * through Invoke, which finds Active by its name string.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonActive : MonoBehaviour {
    [HideInInspector]
    public Button Btn;

    private void Awake()
    {
        if (Btn == null)
        {
            Btn = GetComponent<Button>();
        }
        if(Btn != null)
        {
            Btn.onClick.AddListener(Invoke_Click);
        }
    }
    public void Invoke_Click()
    {
        Btn.interactable = false;
        Invoke("Active", 0.5f);
    }
    void Active()
    {
        Btn.interactable = true;
    }
}
