/*
 * Shows a titled text panel: UpdateUIData activates it and fills the title and body, and
 * Invoke_Close hides it and clears both.
 */
using UnityEngine.UI;

public class BiographyPanel : UISinglePanel
{
    public Text Title;
    public Text Content;

    public void UpdateUIData(string title,string conent)
    {
        gameObject.SetActive(true);
        Title.text = title;
        Content.text = conent;
    }

    public void Invoke_Close()
    {
        gameObject.SetActive(false);
        Title.text = string.Empty;
        Content.text = string.Empty;
    }
}
