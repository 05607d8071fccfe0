/*
 * Places child renderers relative to the enclosing Canvas: Awake records each child renderer's
 * authored sorting order, and on Start and each enable every one is set to that order plus the
 * parent Canvas's order minus SortOrder.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRenderer : MonoBehaviour
{
    [Header("特效制作时,Canvas 层级")]
    public int SortOrder = 0;
    private Dictionary<Renderer, int> rendererDic = new Dictionary<Renderer, int>();
    private Canvas _canvas;

    void Awake()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            rendererDic.Add(renderer, renderer.sortingOrder);
        }
    }

    private void Start()
    {
        AdjustSortOrder();
    }

    private void OnEnable()
    {
        AdjustSortOrder();
    }

    private void AdjustSortOrder()
    {
        _canvas = GetComponentInParent<Canvas>();
        if (_canvas != null && rendererDic.Count > 0)
        {
            // Example: canvas order 10, SortOrder 0 and authored order 2 give 12; working from the
            // stored values keeps repeated calls from stacking.
            int addorder = _canvas.sortingOrder - SortOrder;
            foreach (KeyValuePair<Renderer, int> pair in rendererDic)
            {
                if (pair.Key != null)
                {
                    pair.Key.sortingOrder = pair.Value + addorder;
                }
                else
                {
                    RENMERIODebuger.LogError("Renderer is null");
                }
            }
        }
    }
}
