/*
 * Displays a card skin's picture and name. OnLoad looks up child objects when Icon or Name is not
 * assigned and records the icon's starting size. SetData first disables both; then, for non-null
 * data, it loads the sprite from the card picture folder and enables them again.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class CardSkinNewItem : UIItemBase<CardSkinConfig.cardskin>
{
    public Image Icon;
    public Text Name;
    private Vector2 rectSize;

    protected override void OnLoad()
    {
        base.OnLoad();
        Transform trans = this.transform;
        if (this.Icon == null)
        {
            this.Icon = trans.Find("Mask/Icon").GetComponent<Image>();
        }
        if (this.Icon != null)
        {
            // rectSize is read once here, so every later SelfAdaption call receives the same width
            // and height, whatever earlier sprites did to the rect.
            this.rectSize = this.Icon.rectTransform.sizeDelta;
            this.Icon.gameObject.SetActive(true);
        }
        if (this.Name == null)
        {
            var nameTra = trans.Find("Name");
            if (nameTra != null)
            {
                this.Name = nameTra.GetComponent<Text>();
            }
        }
        if (this.Name != null)
        {
            this.Name.gameObject.SetActive(true);
        }
    }

    public override void SetData(CardSkinConfig.cardskin data)
    {
        base.SetData(data);
        // Null data leaves Icon and Name disabled, which hides the previous skin.
        this.ResetUI();
        if (data != null)
        {
            string iconPath = "Picture/Card/" + data.skin_card_pic;
            Sprite sprite = UIPathDefines.GetSpriteByPath(iconPath);
            this.SetIcon(sprite);
            this.SetName(data.name);
        }
    }

    private void SetIcon(Sprite sprite)
    {
        if (this.Icon != null)
        {
            this.Icon.enabled = true;
            this.Icon.sprite = sprite;
            ToolUtils.SelfAdaption(this.Icon, this.rectSize.x, this.rectSize.y);
        }
    }

    private void SetName(string val)
    {
        if (this.Name != null)
        {
            this.Name.enabled = true;
            this.Name.text = val;
        }
    }

    private void ResetUI()
    {
        if (this.Icon != null)
        {
            this.Icon.enabled = false;
        }
        if (this.Name != null)
        {
            this.Name.enabled = false;
        }
    }
}
