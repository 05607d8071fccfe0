/*
 * Speaker label box; Set writes the given title into its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoltTalkBox : MonoBehaviour
{
    public Text Tilte;

    public void Set(string title)
    {
        Tilte.text = title;
    }
}
