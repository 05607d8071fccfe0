/*
 * Holds the scene's mesh renderers, tints their materials' _Color with DOTween on request and can
 * then fade back. On Awake it registers as the static Instance, hooks itself into the battle's
 * SceneMono when one exists and collects child renderers. It also records which renderers cast
 * shadows and which sit on the Scene layer, so those settings can be restored after a change or on
 * battle removal. Color changes carry a priority level: a lower level cannot interrupt a running
 * change, and the level drops back to 0 when the change ends.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

//日后美术场景资源会带灯光，不需要动态控制颜色
public class SceneModelMono : MonoBehaviour
{
    /// <summary>
    /// 场景渲染器列表
    /// </summary>
    public List<MeshRenderer> SceneRenders = new List<MeshRenderer>();
    /// <summary>
    /// 阴影投射原始列表
    /// </summary>
    private Dictionary<MeshRenderer, UnityEngine.Rendering.ShadowCastingMode> _oldMeshShadowModes = new Dictionary<MeshRenderer, UnityEngine.Rendering.ShadowCastingMode>();
    /// <summary>
    /// 场景层级原始列表
    /// </summary>
    private Dictionary<MeshRenderer, string> _oldMeshShadowLayer = new Dictionary<MeshRenderer, string>();

    /// <summary>
    /// Set by the most recently awakened instance.
    /// </summary>
    public static SceneModelMono Instance;

    private Color _changeColor = Color.white; //场景默认颜色为白色
    private bool _enterBattle;


    /// <summary>
    /// SceneMono sets this when a battle starts, so an instance that awakens later still enters
    /// battle in Start. The flag is cleared once it has been used.
    /// </summary>
    public static bool TriggerEnterBattle;
    void Awake()
    {
        Instance = this;
        if (BattleMono.Instance != null && BattleMono.Instance.SceneMono != null)
        {
            BattleMono.Instance.SceneMono.ScenModelMono = this;
        }
        InitSceneRenders();
    }

    private void Start()
    {
        if (TriggerEnterBattle)
        {
            OnEnterBattle();
            TriggerEnterBattle = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnterBattle()
    {
        // Repeated calls do nothing until OnRemoveBattle clears the flag.
        if (_enterBattle)
            return;

        _changeColor = Color.white;
        _enterBattle = true;
    }

    public void OnRemoveBattle()
    {
        if (!_enterBattle)
            return;

        // The renderer list is emptied after the reset, so the shadow and layer reset still covers
        // every renderer.
        _resetChangeScene();
        SceneRenders.Clear();
        _enterBattle = false;
    }


    /// <summary>
    /// 获取场景渲染器列表
    /// </summary>
    private void InitSceneRenders()
    {
        SceneRenders.Clear();
        //将场景渲染器的Render组件添加进来
        MeshRenderer[] meshResources = gameObject.GetComponentsInChildren<MeshRenderer>();
        if (meshResources != null)
        {
            for (int i = 0; i < meshResources.Length; i++)
            {
                if (!SceneRenders.Contains(meshResources[i]))
                {
                    SceneRenders.Add(meshResources[i]);
                }
            }
        }
        _oldMeshShadowLayer.Clear();
        // Only renderers whose shadows are On, and those on the Scene layer, are recorded; the
        // reset leaves all others alone.
        for (int i = 0; i < SceneRenders.Count; i++)
        {
            if (SceneRenders[i].shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On)
            {
                _oldMeshShadowModes.Add(SceneRenders[i], SceneRenders[i].shadowCastingMode);
            }
            if (SceneRenders[i].gameObject.layer == LayerMask.NameToLayer("Scene"))
            {
                _oldMeshShadowLayer.Add(SceneRenders[i], "Scene");
            }
        }
    }

    //通过额外层级的添加与删除，来模拟动态设置属性，比如修改材质颜色
    /// <summary>
    /// 改变场景的颜色
    /// 改变时间加上停留时间可以认为是Tweener动画时间
    /// </summary>
    /// <param name="changeColor"></param>
    /// <param name="changeTime"></param>
    public void ChangeSceneColor(Color startColor, Color endColor, float changeTime, float lastTime, int level = 0, bool needRewind = true)
    {
        // Requests with a lower level than the running one are ignored; an equal or higher level
        // replaces it.
        if (_curChangeLevel > level)
            return;

        // A pending hold timer from a non-rewinding change is stopped so that it cannot end the
        // new change early.
        if (_lastOverCallIndex != 0)
        {
            TimerManager.Instance.Stop(_lastOverCallIndex);
            _lastOverCallIndex = 0;
        }
        // A request whose end color is already the current target is skipped.
        if (_changeColor.Equals(endColor))
            return;

        _changeColor = endColor;
        _curChangeLevel = level;
        _needRewind = needRewind;
        _changeSceneStartColor = startColor;
        _changeSceneEndColor = endColor;
        _changeSceneChangeTime = changeTime;
        _changeSceneLastTime = lastTime;
        int count = 0;
        for (int i = 0; i < SceneRenders.Count; i++)
        {
            // Only the first renderer whose material has _Color gets the completion callback, so
            // the follow-up starts from one tween. DOKill first stops earlier tweens on each
            // material.
            if (SceneRenders[i] != null && SceneRenders[i].material != null && count == 0 && SceneRenders[i].material.HasProperty("_Color"))
            {
                SceneRenders[i].material.DOKill();
                SceneRenders[i].material.DOColor(endColor, "_Color", changeTime).OnComplete(_changeSceneColor1Callback);
                count++;
            }
            else if (SceneRenders[i] != null && SceneRenders[i].material != null)
            {
                SceneRenders[i].material.DOKill();
                SceneRenders[i].material.DOColor(endColor, "_Color", changeTime);
            }
        }
    }
    private Color _changeSceneStartColor;
    private Color _changeSceneEndColor;
    private float _changeSceneChangeTime; //变成色调的渐变时间
    private float _changeSceneLastTime; //色调维持时间
    private bool _needRewind;
    private int _curChangeLevel; //当前颜色梯队
    private int _lastOverCallIndex; //上一次开启的倒计时ID
    private void _changeSceneColor1Callback()
    {
        // Without rewind, the color stays and only the hold time is waited out before finishing.
        // The timer id is kept so that a new request can stop it.
        if (!_needRewind)
        {
            _lastOverCallIndex = TimerManager.Instance.Excute(_changeSceneLastTime, _changeSceneColor2Callback);
            return;
        }
        // With rewind, each material tweens back to the start color after a delay equal to the
        // hold time. For a 0.5 s change and a 2 s hold, the color fades in from 0 to 0.5 s, holds
        // until 2.5 s and fades back by 3 s.
        for (int i = 0; i < SceneRenders.Count; i++)
        {
            int count = 0;
            if (SceneRenders[i] != null && SceneRenders[i].material != null && count == 0)
            {
                SceneRenders[i].material.DOColor(_changeSceneStartColor, "_Color", _changeSceneChangeTime)
                    .SetDelay(_changeSceneLastTime).OnComplete(_changeSceneColor2Callback);
                count++;
            }
            else if (SceneRenders[i] != null && SceneRenders[i].material != null)
            {
                SceneRenders[i].material.DOColor(_changeSceneStartColor, "_Color", _changeSceneChangeTime)
                        .SetDelay(_changeSceneLastTime);
            }
        }
    }

    private void _changeSceneColor2Callback()
    {
        // Level 0 lets any later request through. Restoring _changeColor to the start color keeps
        // the equality check from skipping a repeat of the same tint.
        _curChangeLevel = 0;
        if (_needRewind)
            _changeColor = _changeSceneStartColor;
        _resetChangeScene();
    }

    // 恢复原始的阴影投射模式与层级
    private void _resetChangeScene()
    {
        for (int i = 0; i < SceneRenders.Count; i++)
        {
            if (_oldMeshShadowModes.ContainsKey(SceneRenders[i]))
            {
                SceneRenders[i].shadowCastingMode = _oldMeshShadowModes[SceneRenders[i]];
            }
            if (_oldMeshShadowLayer.ContainsKey(SceneRenders[i]))
            {
                // Layers are stored by name and converted back to an index here.
                SceneRenders[i].gameObject.layer = LayerMask.NameToLayer(_oldMeshShadowLayer[SceneRenders[i]]);
            }
        }
    }

    //添加层级接收渲染器组内的所有Render
    /// <summary>
    /// 添加到场景渲染器组
    /// </summary>
    /// <param name="meshrenders"></param>
    public void AddToSceneRenders(MeshRenderer[] meshrenders)
    {
        // Duplicates are skipped, and a null entry is reported through the error log.
        if (meshrenders != null)
        {
            for (int i = 0; i < meshrenders.Length; i++)
            {
                if (meshrenders[i] == null)
                {
                    RENMERIODebuger.LogError("meshrenders[i] == null");
                }
                if (!SceneRenders.Contains(meshrenders[i]))
                {
                    SceneRenders.Add(meshrenders[i]);
                }
            }
        }
    }
}
