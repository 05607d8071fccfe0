/*
 * Story sprite layer that keeps one pooled item per sprite name. Draw reuses the item already
 * bound to a name, or takes a free one from the pool and binds it, then reapplies the data and
 * reorders all bound items. The keyed TweenTo, ScaleTo, RotateTo and ColorTo calls forward to the
 * bound item. For an unknown name they run the callback at once, so a story sequence keeps
 * advancing. SpriteOff and ClosePanel unbind names, and their recycled items become free for later
 * draws.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;

/// <summary>
/// 剧情精灵
/// </summary>
public class PoltSpritePanel : PoltGraphicPanel
{
    /// <summary>
    /// Maps the argument's Name to its item; unbound items stay only in the base pool.
    /// </summary>
    private Dictionary<string, PoltGraphicItem> _sprites = new Dictionary<string, PoltGraphicItem>();

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        // The base call has already recycled every item; clearing the map keeps old names from
        // pointing at items that are now free.
        _sprites.Clear();
    }

    public override void Draw(PoltGraphicArg poltGraphicArg)
    {
        #region Sprite
        PoltGraphicItem item = null;
        if (_sprites.ContainsKey(poltGraphicArg.Name))
        {
            item = _sprites[poltGraphicArg.Name];
        }
        else
        {
            item = GetNullItem();
            _sprites.Add(poltGraphicArg.Name, item);
        }
        item.SetData(poltGraphicArg);
        #endregion

        #region 处理排序
        // Sorting by SortVal and writing sibling indices 0..n-1 puts the lowest SortVal first, and
        // Unity UI draws earlier siblings behind later ones. Example: SortVal 5, 1, 3 get indices
        // 2, 0, 1.
        List<PoltGraphicItem> itemList = _sprites.Values.ToList();
        itemList.Sort();
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            itemList[i].transform.SetSiblingIndex(i);
        }
        #endregion
    }

    public void SpriteOff(string key)
    {
        if (_sprites.ContainsKey(key))
        {
            // Recycle deactivates the item, so the next GetNullItem may hand it to another name.
            _sprites[key].Recycle();
            _sprites.Remove(key);
        }
    }

    public void TweenTo(string key, Vector2 pos, Vector3 scale, float time, TweenCallback onComplete = null)
    {
        if (_sprites.ContainsKey(key))
        {
            _sprites[key].TweenTo(pos, scale, time, onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }

    public void ScaleTo(string key, Vector2 scale, float time, TweenCallback onComplete = null)
    {
        if (_sprites.ContainsKey(key))
        {
            _sprites[key].ScaleTo(scale, time, onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }

    public void RotateTo(string key, Vector3 angle, float time, TweenCallback onComplete = null)
    {
        if (_sprites.ContainsKey(key))
        {
            _sprites[key].RotateTo(angle, time, onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }

    public void ColorTo(string key, Color color, float time, TweenCallback onComplete = null)
    {
        if (_sprites.ContainsKey(key))
        {
            _sprites[key].ColorTo(color, time, onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }
}
