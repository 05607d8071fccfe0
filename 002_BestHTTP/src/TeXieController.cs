/*
 * Shows a close-up sequence from a prefab. UseTeXie turns off the main and scene UI cameras when
 * present, sets battle locks, spawns the prefab and wires its middle and end callbacks. Update
 * waits until the animator reports a clip length for the state named Base Layer.anim, then fires
 * the middle callback after MiddleTime. It ends when the clip runs out or when a plot started
 * after PlotDelayTime finishes, and End runs the end callback, stops the TeXieTimer and destroys
 * the object.
 */
using System;
using UnityEngine;

/// <summary>
/// 特写动画
/// </summary>
public class TeXieController : MonoBehaviour
{
    [SerializeField]
    [Header("状态机")]
    public Animator Animator;
    [SerializeField]
    [Header("剧情id")]
    public int PlotId;
    [SerializeField]
    [Header("剧情延迟时间")]
    public float PlotDelayTime;
    [SerializeField]
    [Header("停留在最后一帧")]
    public bool InLastFrame;

    [HideInInspector]
    public float MiddleTime;

    private bool _init;
    private Action _middleCallback;
    private Action _overCallback;

    private TeXieTimer _teXieTimer;

    private float _animLength;
    private float _timing;

    private bool _excuteMiddleEnd = false;

    private bool _teXieTimerTrigger;

    private bool _playedPlot = false;

    /// <param name="name">特写名称</param>
    /// <param name="bindingPos">特写位置</param>
    /// <param name="bindingRot">特写角度</param>
    public static void UseTeXie(string name, Vector3 bindingPos, Vector3 bindingRot, Action middleCallback = null, Action overCallback = null)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        // The prefab is loaded from the texie folder by name. An empty name or a missing prefab
        // returns before any camera or lock change.
        GameObject teXieObject = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/texie/" + name);
        if (teXieObject == null)
        {
            return;
        }

        if (CameraMono.Instance != null && CameraMono.Instance.MainCamera != null)
        {
            CameraMono.Instance.SceneUI_Camera.enabled = false;

            CameraMono.Instance.MainCamera.enabled = false;
        }

        if(Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.SceneCharacterControl != null)
        {
            Singleton<BattleManager>.Instance.SceneCharacterControl.OnTeXieStart();
        }

        Messenger.Broadcast(MSG_UI.TE_XIE_START.ToString());

        TeXieController teXieController = GameObject.Instantiate<GameObject>(teXieObject).GetComponent<TeXieController>();
        teXieController.gameObject.SetActive(true);

        // Lock_TeXie1 covers the whole sequence and Lock_TeXie2 is set only from the middle
        // callback on. The end callback clears both.
        Singleton<BattleManager>.Instance.Lock_TeXie1 = true;

        teXieController.Init(bindingPos, bindingRot, () =>
        {
            Singleton<BattleManager>.Instance.Lock_TeXie2 = true;
            if (middleCallback != null)
            {
                middleCallback();
                middleCallback = null;
            }
        },
        () =>
       {
           // The end wrapper restores the cameras and locks before the TE_XIE_END message and
           // OnTeXieEnd, and it runs the caller's callback last.
           if (CameraMono.Instance != null && CameraMono.Instance.MainCamera != null)
           {
               CameraMono.Instance.SceneUI_Camera.enabled = true;

               CameraMono.Instance.MainCamera.enabled = true;
           }

           Singleton<BattleManager>.Instance.Lock_TeXie2 = false;
           Singleton<BattleManager>.Instance.Lock_TeXie1 = false;

           Messenger.Broadcast(MSG_UI.TE_XIE_END.ToString());

           if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.SceneCharacterControl != null)
           {
               Singleton<BattleManager>.Instance.SceneCharacterControl.OnTeXieEnd();
           }

           if (overCallback != null)
           {
               overCallback();
               overCallback = null;
           }
       }
        );
    }

    /// <summary>
    /// Init must follow instantiation. It detaches the object to world space, places it, stores
    /// both callbacks and resets the timing state that Update reads.
    /// </summary>
    public void Init(Vector3 bindingPos, Vector3 bindingRot, Action middleCallback, Action overCallback)
    {
        _playedPlot = false;
        _excuteMiddleEnd = false;
        transform.SetParent(null);
        transform.position = bindingPos;
        transform.eulerAngles = bindingRot;

        _middleCallback = middleCallback;
        _overCallback = overCallback;

        if (Animator == null)
        {
            Debug.LogError("错误，未找到动画组件");
            // The callbacks are stored first, so End still restores the cameras and locks.
            End();
            return;
        }

        _timing = 0;

        _teXieTimerTrigger = false;
    }

    private void Awake()
    {
        _teXieTimer = GetComponent<TeXieTimer>();

        Messenger.AddListener(MSG_BATTLE.ON_REMOVE_BATTLE.ToString(), OnRemoveBattle);

        Messenger.AddListener(MSG_POLT.MSG_POLT_STOP_TOTAL.ToString(), OnPoltStgopTotal);
    }

    private void Update()
    {
        // The clip length is polled every frame until it is nonzero, and nothing advances, not
        // even the middle callback, while the animator is in another state.
        if (_animLength == 0)
        {
            _animLength = GetStateAnimClipLength();
        }

        if (_animLength > 0)
        {
            if (_teXieTimer != null)
            {
                if (!_teXieTimerTrigger)
                {
                    _teXieTimer.Trigger(_animLength);
                    _teXieTimerTrigger = true;
                }
            }

            // Time.deltaTime is scaled, so this timing slows along with the animation whenever
            // TeXieTimer lowers Time.timeScale.
            _timing += Time.deltaTime;

            if (_timing > MiddleTime && _excuteMiddleEnd == false)
            {
                MiddleEnd();
                _excuteMiddleEnd = true;
            }

            // Only a clip with no plot id and InLastFrame unset ends here. With InLastFrame set
            // and no plot, only the battle-removal or plot-stop message ends the sequence.
            if (_timing > _animLength && PlotId == 0 && !InLastFrame)
            {
                End();
            }

            // The plot starts once after PlotDelayTime and ends the sequence through its
            // completion callback.
            if (PlotId != 0 && _timing > PlotDelayTime && !_playedPlot)
            {
                _playedPlot = true;
                Singleton<PoltManager>.Instance.Play(PlotId, End);
            }
        }
    }

    private void MiddleEnd()
    {
        if (_middleCallback != null)
        {
            _middleCallback();
            _middleCallback = null;
        }
    }

    private void End()
    {

        // _overCallback is nulled after the call, so a later End from a message or a plot does not
        // restore the cameras or locks again.
        if (_overCallback != null)
        {
            _overCallback();
            _overCallback = null;
        }

        if(_teXieTimer != null)
        {
            _teXieTimer.End();
        }

        _playedPlot = false;
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Returns the length of the first non-null clip on layer 0 when the current state is Base
    /// Layer.anim. It returns 0 otherwise, which Update treats as not ready.
    /// </summary>
    public float GetStateAnimClipLength()
    {
        var animatorStateInfoObject = Animator.GetCurrentAnimatorStateInfo(0);
        if (animatorStateInfoObject.IsName("Base Layer.anim"))
        {
            var animInfos = Animator.GetCurrentAnimatorClipInfo(0);
            var stateAnimLength = 0f;
            if (animInfos != null)
            {
                for (int i = 0; i < animInfos.Length; i++)
                {
                    if (animInfos[i].clip != null)
                    {
                        stateAnimLength = animInfos[i].clip.length;
                        break;
                    }
                }
            }

            return stateAnimLength;
        }

        return 0;
    }

    /// <summary>
    /// The listeners added in Awake are removed here, so later messages do not reach a destroyed
    /// controller.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener(MSG_BATTLE.ON_REMOVE_BATTLE.ToString(), OnRemoveBattle);

        Messenger.RemoveListener(MSG_POLT.MSG_POLT_STOP_TOTAL.ToString(), OnPoltStgopTotal);
    }

    #region foction
    private void OnRemoveBattle()
    {
        End();
    }

    private void OnPoltStgopTotal()
    {
        End();
    }
    #endregion
}
