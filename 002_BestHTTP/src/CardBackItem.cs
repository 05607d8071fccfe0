/*
 * Pooled card back model with an optional name label. OnLoad finds the label and its frame by
 * child path when they were not assigned. SetData shows the frame and fills in the name. The pool
 * hooks reset colour, visibility and parent when the object goes back to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBackItem : UIItemBase<CardBackConfig.cardback>, IPoolObject
{
    public Text Name;
    public Transform NameFrame;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (Name == null)
        {
            // Falls back to the fixed child path Root/Mask/FigureName when the field was not
            // assigned.
            Name = transform.Find("Root/Mask/FigureName").GetComponent<Text>();
        }
        if (NameFrame == null)
        {
            NameFrame = transform.Find("Root/Mask");
        }

        ResetUI();
    }

    public override void SetData(CardBackConfig.cardback data)
    {
        base.SetData(data);
        // The name frame is hidden first, so null data leaves the label hidden.
        ResetUI();
        if (data != null)
        {
            SetName(data.name);
        }
    }

    void SetName(string val)
    {
        HideName(true);
        if (Name != null)
        {
            // The text comes from the language key CardBackConfig_name_ plus the config id. For
            // example, id 7 reads CardBackConfig_name_7.
            Name.text = LanguageConfig.Get(string.Format("CardBackConfig_name_{0}", _data.id));
        }
    }

    void ResetUI()
    {
        if (NameFrame != null)
        {
            NameFrame.gameObject.SetActive(false);
        }
    }

    public void HideName(bool state)
    {
        // True activates the frame; false hides it.
        NameFrame.gameObject.SetActive(state);
    }

    #region 引擎接口

    public POOLOBJ_TYPE PoolType { get; set; }

    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        ResetUI();
        // Restores the white tint so a dark tint applied while in use does not carry over to the
        // next spawn.
        ToolUtils.SetColor(gameObject, ToolUtils.UIWhiteColor);
        gameObject.SetActive(false);
        // Detaches the object from whatever cell held it before it goes back to the pool.
        transform.SetParent(null);
    }

    public void OnClear()
    {
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    public void OnTouch(uint playerId)
    {
    }

    public void OnClick(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }

    string IPoolObject.name
    {
        // Explicit IPoolObject member that forwards to the Unity object's name.
        get { return base.name; }
        set { base.name = value; }
    }
    #endregion
}
