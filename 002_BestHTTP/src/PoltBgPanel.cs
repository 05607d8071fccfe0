/*
 * Manages a single background graphic item for the panel. Draw takes an item from GetNullItem on
 * first use and reuses it afterwards. The fade, move, color and scale calls all act on that item.
 * When no item exists, each tween call invokes its completion callback right away, so any sequence
 * waiting on it still continues.
 */
using DG.Tweening;
using UnityEngine;

public class PoltBgPanel : PoltGraphicPanel {
    /// <summary>
    /// This is the one item this panel draws into. It is null after FadeOut or ClosePanel, so the
    /// next Draw takes a fresh item.
    /// </summary>
    private PoltGraphicItem _curItem;

    public override void ClosePanel(bool forceInit = true) {
        base.ClosePanel(forceInit);
        _curItem = null;
    }



    public override void Draw(PoltGraphicArg poltGraphicArg) {
        if (_curItem == null) {
            _curItem = GetNullItem();
        }
        _curItem.SetData(poltGraphicArg);
    }

    public void FadeIn(Color color, float time, TweenCallback onComplete = null) {
        if (_curItem != null) {
            // The item starts fully transparent so the fade always runs from clear to the target
            // color.
            _curItem.SetColor(Color.clear);
            _curItem.FadeIn(color, time, onComplete);
        }
        else if (onComplete != null) {
            onComplete();
        }
    }

    public void FadeOut(float time, TweenCallback onComplete = null) {
        if (_curItem != null) {
            _curItem.FadeOut(time, onComplete);
            // The reference is dropped right away while the fade-out runs. A Draw call during the
            // fade gets another item.
            _curItem = null;
        }
        else if (onComplete != null) {
            onComplete();
        }
    }

    public void TweenTo(Vector2 pos, Vector3 scale, float time, TweenCallback onComplete = null) {
        if (_curItem != null) {
            _curItem.TweenTo(pos, scale, time, onComplete);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }
    }

    public void ColorTo(Color color, float time, TweenCallback onComplete = null) {
        if (_curItem != null) {
            _curItem.ColorTo(color, time, onComplete);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }
    }

    public void ScaleTo(Vector3 scale, float time, TweenCallback onComplete = null) {
        if (_curItem != null) {
            _curItem.ScaleTo(scale, time, onComplete);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }
    }
}
