/*
 * Shows a background sprite loaded from UIPathDefines.UI_BG plus SpriteName, so "Home" loads
 * "Picture/BG/Home". _curSprite skips reloading an unchanged name. Disabling clears both the
 * sprite and that cache, so the next enable reloads, and SetImage called while disabled waits for
 * OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class ImageLoader : MonoBehaviour
{
    public Image Image;
    public string SpriteName;

    private string _curSprite;

    private void OnEnable()
    {
        RefreshImg();
    }

    private void OnDisable()
    {
        _curSprite = string.Empty;
        if (Image)
        {
            Image.sprite = null;
        }
    }

    public void SetImage(string spriteName)
    {
        SpriteName = spriteName;
        if (enabled)
        {
            RefreshImg();
        }
    }

    protected void RefreshImg()
    {
        if (!string.IsNullOrEmpty(SpriteName) && SpriteName != _curSprite)
        {
            _curSprite = SpriteName;
            Image.sprite = UIPathDefines.GetSpriteByPath(UIPathDefines.UI_BG + SpriteName);
        }
    }
}
