/*
 * Swaps an Image's sprite for the version that matches the current language, looked up by the
 * sprite's name and Index, and repeats the swap whenever MSG_LOCAL_CHANGE is broadcast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Image))]
public class LanguageUtil : UIItemBase
{
    public string ImageName;
    public Image SelfImage;
    public int Index = 1;
    /// <summary>
    /// Captures the sprite name once at load; since ImageName is not updated after a swap, later
    /// lookups keep using the original name.
    /// </summary>
    protected override void OnLoad()
    {
        base.OnLoad();
        if (SelfImage==null)
        {
            SelfImage = GetComponent<Image>();
        }
        if (SelfImage.sprite!=null)
        {
            ImageName = SelfImage.sprite.name;
        }
    }

    protected override void Init()
    {
        base.Init();
        SetLanguage();
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_LANGUAGE.MSG_LOCAL_CHANGE.ToString(), SetLanguage);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_LANGUAGE.MSG_LOCAL_CHANGE.ToString(), SetLanguage);
    }

    public void SetLanguage()
    {
        var postFix = "(Clone)";
        // Strips a trailing "(Clone)", so "icon(Clone)" becomes "icon", and stores the stripped
        // name back before the lookup.
        if (ImageName.EndsWith(postFix))
        {
            ImageName = ImageName.Remove(ImageName.Length - postFix.Length, postFix.Length);
        }
        SelfImage.sprite = ToolUtils.SpriteByLanguage(ImageName, Index);
    }
}
