/*
 * Plays one side's camera animation in the birth sequence and tells PlayBornManager when it ends.
 * PlayBorn and PlayBorn2 attach the shared camera, start the Play or Return animator state and arm
 * a timer sized to the matching clip length; Update adds frame time and reports PlayOver after
 * Play or End after Return. Init sets the camera and resets the timer, and ChangeBornAnim may swap
 * the two clips beforehand.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌出生表现
/// </summary>
public class PlayOneBornContrl : MonoBehaviour
{
    public Animator Animator;
    private Camera _camera;

    /// <summary>
    /// 切换出生动画
    /// </summary>
    /// <param name="name"></param>
    public void ChangeBornAnim(string name)
    {
        // Builds an override controller over the current one and loads the name_A and name_B
        // clips, falling back to the clips named by _defaultClip1 and _defaultClip2 when name is
        // empty or a clip is missing.
        AnimatorOverrideController ctrl = new AnimatorOverrideController();
        ctrl.runtimeAnimatorController = Animator.runtimeAnimatorController;
        AnimationClip clip1 = null;
        AnimationClip clip2 = null;
        if (!string.IsNullOrEmpty(name))
        {
            clip1 = ResourcesManager.Instance.ResourceLoader.LoadOther("AnimationClip/" + name + "_A") as AnimationClip;
            clip2 = ResourcesManager.Instance.ResourceLoader.LoadOther("AnimationClip/" + name + "_B") as AnimationClip;
        }
        if (clip1 == null)
        {
            clip1 = ResourcesManager.Instance.ResourceLoader.LoadOther("AnimationClip/" + _defaultClip1) as AnimationClip;
        }
        if (clip2 == null)
        {
            clip2 = ResourcesManager.Instance.ResourceLoader.LoadOther("AnimationClip/" + _defaultClip2) as AnimationClip;
        }
        ctrl[_defaultClip1] = clip1;
        ctrl[_defaultClip2] = clip2;
        // These stored lengths, not the animator, decide when Update ends each phase.
        _clip1Length = clip1.length;
        _clip2Length = clip2.length;
        // Later calls key their overrides and fallbacks by these loaded names.
        _defaultClip1 = clip1.name;
        _defaultClip2 = clip2.name;
        Animator.runtimeAnimatorController = null;
        Animator.runtimeAnimatorController = ctrl;
        Resources.UnloadUnusedAssets();
    }

    public void Init(Camera camera)
    {
        _camera = camera;
        _play = false;
        _playTiming = 0;
        _isReturn = false;
    }

    private string _anim1;
    private string _anim2;

    private float _clip1Length;
    private float _clip2Length;

    private string _defaultClip1 = "Default_A";
    private string _defaultClip2 = "Default_B";

    private string animationStateName1 = "Play";
    private string animationStateName2 = "Return";

    /// <summary>
    /// Resets the camera's local pose under this object so the animated object's movement carries
    /// the camera.
    /// </summary>
    public void PlayBorn()
    {
        _camera.transform.SetParent(this.transform);
        _camera.transform.localPosition = Vector3.zero;
        _camera.transform.localEulerAngles = Vector3.zero;
        _camera.transform.localScale = Vector3.one;
        _play = true;
        _playTiming = 0;
        Animator.Play(animationStateName1);
        _curLength = _clip1Length;
        _isReturn = false;
    }

    /// <summary>
    /// Only position is reset here; rotation and scale keep what PlayBorn set.
    /// </summary>
    public void PlayBorn2()
    {
        _camera.transform.SetParent(this.transform);
        _camera.transform.localPosition = Vector3.zero;
        _play = true;
        _playTiming = 0;
        Animator.Play(animationStateName2);
        _curLength = _clip2Length;
        _isReturn = true;
    }

    private float _curLength;

    private bool _isReturn;

    private bool _play;

    private float _playTiming;

    void Update()
    {
        if (_play) {
            _playTiming += Time.deltaTime;
            // With _clip1Length 2.5 at 60 fps, the phase ends on about the 150th frame, once the
            // deltaTime sum reaches 2.5.
            if (_playTiming >= _curLength) {
                _play = false;
                _playTiming = 0;
                if (!_isReturn)
                {
                    PlayBornManager.Instance.PlayOver(this);
                }
                else
                {
                    PlayBornManager.Instance.End(); 
                }
            }
        }
    }
}
