/*
 * Animates one float property of the object's first material with DOTween, or sets a colour on it
 * directly. The tween only changes a cached value. Update writes that value into the material
 * every frame until Over writes the final value, runs the callback and stops the per-frame writes.
 * Each setter runs Init lazily, and Init runs only once.
 */
using DG.Tweening;
using UnityEngine;

 
public class SetMaterialValueLogic : MonoBehaviour
{
    private Material _mat;
    private float _curValue;
    private string _propertyName;
    private System.Action _overCallback;
    private bool _over;
    private bool _init;
    private float _t;

    public SetMaterialValueLogic() { }

    public void Init()
    {
        if(_init)
        {
            return;
        }

        // renderer.materials returns instances owned by this renderer, so the changes don't reach
        // the shared material.
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer == null)
        {
            SkinnedMeshRenderer skinnedRenderer = GetComponent<SkinnedMeshRenderer>();
            _mat = skinnedRenderer.materials[0];
        }
        else
        { 
            _mat = renderer.materials[0];
        }
        _init = true;
    }

    public void SetMaterialColorValue(string propertyName, Color color)
    {
        Init();
        _mat.SetColor(propertyName, color);
    }

    public void SetMaterialFloatValue(string propertyName, float startValue, float endValue = 0f, float speed = 0f, System.Action overCallback = null, bool force = false)
    {
        Init();
        _propertyName = propertyName;
        // Unless force is set, a property already at the target skips the tween and calls the
        // callback at once.
        if(!force && _mat.GetFloat(_propertyName) == endValue)
        {
            if (overCallback != null)
            {
                overCallback();
                overCallback = null;
            }
            return;
        }
        // A startValue of -99 keeps the cached value as the start, so the new tween continues from
        // where the previous one stopped.
        if (startValue != -99f)
            _curValue = startValue;
        _overCallback = overCallback;
        _over = false;
        // Kills any earlier tween targeted at this transform without completing it, so that
        // tween's Over and callback never run.
        transform.DOKill(false);
        if (speed != 0f)
        {
            // Duration scales with distance: going from 0 to 1 at speed 2 takes 0.5 seconds. A
            // speed of 0 jumps to the target with zero duration.
            _t = Mathf.Abs(endValue - _curValue) / speed;
        }
        else
        {
            _t = 0f;
        }

        DOTween.To(
          () => { return _curValue; },
          (x)=> { _curValue = x; },
          endValue, _t
          ).SetTarget(transform).OnComplete(Over);
    }

    void Over()
    {
        _mat.SetFloat(_propertyName, _curValue);
        if (_overCallback != null)
        {
            _overCallback();
            _overCallback = null;
        }
        _over = true;
    }

    void Update()
    {
        if (_over)
            return;
        if (_mat != null && _propertyName != null)
        {
            _mat.SetFloat(_propertyName, _curValue);
        }
    }
}
