/*
 * Backdrop placed behind a UI panel: a blur image driven by a post effect on UIRoot, and a black
 * mask whose alpha is tweened with DOTween. Change sets it up for a given BaseUI and puts its own
 * Canvas one sorting order below that panel's. It then toggles the two layers and starts the mask
 * fade, calling the callback when the fade ends. Open and Close only switch on or off the layers
 * that Change selected. A click on the backdrop closes the panel if the panel allows it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class UIGlasses : MonoBehaviour
{
    public Image BlackImage;
    public RawImage GlassImage;
    public float Duration = 0.2f;
    private float _curColor;
    private float _curDistortion;
    public float StartDistortion;
    public float EndDistortion = 14;
    public Color EndColor;
    private bool _over;
    private bool _rewind;
    private bool _glasses;
    private bool _blackMask;
    private float _alphaValue;
    private BaseUI _baseUI;
    public Canvas Canvas;
    private Action _callback;

    private void _init()
    {
        if (Canvas == null)
        {
            Canvas = GetComponent<Canvas>();
        }

        if (Canvas == null)
        {
            Canvas = gameObject.AddComponent<Canvas>();
        }

        // Override is turned on and pixel-perfect off, so this canvas is never pixel-perfect
        // whatever its parent says.
        if (Canvas != null && !Canvas.overridePixelPerfect)
        {
            Canvas.overridePixelPerfect = true;
        }

        if (Canvas != null && Canvas.pixelPerfect)
        {
            Canvas.pixelPerfect = false;
        }

        // Example: a panel at sorting order 10 puts the backdrop at 9, drawn just beneath it.
        if (_baseUI != null && Canvas.sortingOrder != (_baseUI.Canvas.sortingOrder - 1))
        {
            Canvas.sortingOrder = _baseUI.Canvas.sortingOrder - 1;
        }
    }

    public void Change(bool rewind, bool glasses, bool blackMask, float alphaValue, float MaskOffsetZ, BaseUI baseUI, Action callback = null)
    {
        transform.localPosition = new Vector3(0, 0, MaskOffsetZ);
        _rewind = rewind;
        _glasses = glasses;
        _blackMask = blackMask;
        _alphaValue = alphaValue;
        _callback = callback;
        _baseUI = baseUI;
        _init();
        // Layers switched off here are switched back on below only if their flag is set.
        if (!glasses)
        {
            UnitySingleton<UIRoot>.Instance.SetPostEffectBase(false);
            GlassImage.gameObject.SetActive(false);
        }

        if (!blackMask && BlackImage != null)
        {
            BlackImage.gameObject.SetActive(false);
        }
        if (_glasses)
        {
            UnitySingleton<UIRoot>.Instance.SetPostEffectBase(true);
            GlassImage.gameObject.SetActive(true);
        }
        if (_blackMask)
        {
            if (BlackImage != null && !BlackImage.gameObject.activeSelf)
            {
                BlackImage.gameObject.SetActive(true);
            }
            // The callback is reached only through this fade, so it never runs when blackMask is
            // false.
            _changeBlackMask();
        }
        _over = false;
    }

    private void _changeBlackMask()
    {
        if (!this._rewind)
        {
            // Killing without completing stops a running fade without firing its OnComplete, so
            // only the new fade calls Over.
            BlackImage.DOKill(false);
            // Fades to black at _alphaValue; a rewind fades to fully transparent instead.
            BlackImage.DOColor(new Color(0, 0, 0, _alphaValue), Duration).OnComplete(Over);
        }
        else
        {
            BlackImage.DOKill(false);
            BlackImage.DOColor(new Color(0, 0, 0, 0), Duration).OnComplete(Over);
        }
    }

    void Over()
    {
        _over = true;
        if (_callback != null)
        {
            _callback();
            // Cleared so a callback runs once.
            _callback = null;
        }
    }

    void Update()
    {
        if (_over)
        {
            return;
        }
    }

    public void Invoke_Close()
    {
        // Closes only panels that allow closing by a click on the mask.
        if (_baseUI != null && _baseUI.CanCloseWhenClickMask)
        {
            _baseUI.Invoke_Close();
        }
    }

    public void Open()
    {
        if (_glasses && !GlassImage.gameObject.activeSelf)
        {
            GlassImage.gameObject.SetActive(true);
        }
        if (_blackMask && !BlackImage.gameObject.activeSelf)
        {
            BlackImage.gameObject.SetActive(true);
        }
    }

    public void Close()
    {
        if (_glasses && GlassImage.gameObject.activeSelf)
        {
            GlassImage.gameObject.SetActive(false);
        }
        if (_blackMask && BlackImage.gameObject.activeSelf)
        {
            BlackImage.gameObject.SetActive(false);
        }
    }
}
