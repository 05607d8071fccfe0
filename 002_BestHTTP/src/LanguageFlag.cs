/*
 * Localizes its GameObject's label at Start. A Text and a TextMeshProUGUI, either assigned or
 * found with GetComponent, each receive LanguageConfig's string for Key, and both are set when
 * both exist.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class LanguageFlag : MonoBehaviour
{
    public string Key;

    public Text Text;
    public TextMeshProUGUI TextMesh;

    public LanguageFlag()
    {
    }

    void Start()
    {
        if (Text == null)
            Text = GetComponent<Text>();
        if (Text != null)
        {
            Text.text = LanguageConfig.Get(Key);
        }

        if (TextMesh == null)
            TextMesh = GetComponent<TextMeshProUGUI>();
        if (TextMesh != null)
        {
            TextMesh.text = LanguageConfig.Get(Key);
        }
    }
}
