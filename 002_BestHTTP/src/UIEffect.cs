/*
 * Stores a start and an end panel animation. Open plays the start effect. Close plays the start
 * effect again with its second argument set to true when MirrorEffect is on, and otherwise plays
 * the end effect. Each passes the callback on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIEffect : MonoBehaviour
{
    public UIEffectData UIEffectData;
}

[Serializable]
public class UIEffectData : ICloneable
{
    public PanelEffect StartEffect;
    public PanelEffect EndEffect;
    public bool MirrorEffect = true;

    object ICloneable.Clone()
    {
        return this.Clone();
    }

    public UIEffectData Clone()
    {
        // MemberwiseClone alone would share both effect references, so each one is replaced with
        // its own Clone result.
        var ret = (UIEffectData)MemberwiseClone();
        ret.StartEffect = ret.StartEffect.Clone();
        ret.EndEffect = ret.EndEffect.Clone();
        return ret;
    }

    /// <summary>
    /// 开启动画
    /// </summary>
    public void Open(Action callback)
    {
        StartEffect.Do(0, false, callback);
    }

    /// <summary>
    /// 关闭动画
    /// </summary>
    public void Close(Action callback)
    {
        if (MirrorEffect)
        {
            StartEffect.Do(0, true, callback);
        }
        else
        {
            EndEffect.Do(0, false, callback);
        }
    }
}
