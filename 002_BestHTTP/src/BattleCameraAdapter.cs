/*
 * Moves a camera rig root inside configured bounds and keeps it aimed at a target. Each frame
 * Update points Root at Target, then key chords nudge one local axis; AdaptTo and the per-axis
 * AdaptTo methods tween Root with DOTween instead. Every path clamps each axis to the matching
 * GameConfig BattleCameraValue limit, using the limit's x as minimum and y as maximum. A chosen
 * position is stored in PlayerPrefs, and OldValue mirrors the stored value after Init or
 * SetCameraAdaptValue.
 */
using DG.Tweening;
using UnityEngine;

public class BattleCameraAdapter : MonoBehaviour
{
    public GameObject Root;

    public GameObject Target;

    /// <summary>
    /// Last position read from PlayerPrefs; only Init and SetCameraAdaptValue refresh it.
    /// </summary>
    public Vector3 OldValue;

    /// <summary>
    /// Units per second on each axis for the keyboard nudges.
    /// </summary>
    public Vector3 ChangeSpeed = new Vector3(1, 1, 1);

    public void Init()
    {
        OldValue = GetCameraAdaptValue();
    }

    private void Awake()
    {
    }

    private void Update()
    {
        // Aiming runs before the nudges, so a move made in this frame is aimed at on the next
        // frame.
        Root.transform.LookAt(Target.transform);

        // Hold B, N or M to pick x, y or z, and Up or Down for the direction. Time.deltaTime
        // follows Time.timeScale, so nudges speed up with the battle speed. Example: ChangeSpeed.x
        // of 1 and a deltaTime of 0.02 give 0.02 per frame, about one unit per second held. With
        // both arrows held, the two nudges cancel out.
        if (Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.UpArrow))
        {
            AdaptX(ChangeSpeed.x * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.UpArrow))
        {
            AdaptY(ChangeSpeed.y * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.M) && Input.GetKey(KeyCode.UpArrow))
        {
            AdaptZ(ChangeSpeed.z * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.DownArrow))
        {
            AdaptX(-ChangeSpeed.x * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.DownArrow))
        {
            AdaptY(-ChangeSpeed.y * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.M) && Input.GetKey(KeyCode.DownArrow))
        {
            AdaptZ(-ChangeSpeed.z * Time.deltaTime);
        }
    }

    /// <summary>
    /// Only x changes; y and z are copied unchanged. A position already outside the limits snaps to
    /// the nearest bound on the first nudge.
    /// </summary>
    private void AdaptX(float changeValue)
    {
        Root.transform.localPosition = new Vector3(Mathf.Clamp(Root.transform.localPosition.x + changeValue,
            GameConfig.Instance.BattleCameraValue.LimitX.x,
            GameConfig.Instance.BattleCameraValue.LimitX.y),
            Root.transform.localPosition.y, Root.transform.localPosition.z);
    }

    private void AdaptY(float changeValue)
    {
        Root.transform.localPosition = new Vector3(Root.transform.localPosition.x,
            Mathf.Clamp(Root.transform.localPosition.y + changeValue,
            GameConfig.Instance.BattleCameraValue.LimitY.x,
            GameConfig.Instance.BattleCameraValue.LimitY.y),
           Root.transform.localPosition.z);
    }

    private void AdaptZ(float changeValue)
    {
        Root.transform.localPosition = new Vector3(Root.transform.localPosition.x, Root.transform.localPosition.y,
            Mathf.Clamp(Root.transform.localPosition.z + changeValue,
            GameConfig.Instance.BattleCameraValue.LimitZ.x,
            GameConfig.Instance.BattleCameraValue.LimitZ.y));
    }

    public void AdaptTo(Vector3 change, float duration = 0f)
    {
        // Running tweens on Root are stopped first so an earlier move cannot pull against this
        // one; with the default duration of 0 the move ends at once.
        Root.transform.DOKill();
        Root.transform.DOLocalMove(new Vector3(Mathf.Clamp(change.x,
                GameConfig.Instance.BattleCameraValue.LimitX.x,
                GameConfig.Instance.BattleCameraValue.LimitX.y),
                Mathf.Clamp(change.y,
                GameConfig.Instance.BattleCameraValue.LimitY.x,
                GameConfig.Instance.BattleCameraValue.LimitY.y),
                Mathf.Clamp(change.z,
                GameConfig.Instance.BattleCameraValue.LimitZ.x,
                GameConfig.Instance.BattleCameraValue.LimitZ.y)),
                duration);
    }

    /// <summary>
    /// Unlike AdaptTo, the per-axis tweens do not kill earlier tweens, so calls on different axes
    /// can run together.
    /// </summary>
    public void AdaptToX(float changeValue, float duration)
    {
        Root.transform.DOLocalMoveX(Mathf.Clamp(changeValue,
            GameConfig.Instance.BattleCameraValue.LimitX.x,
            GameConfig.Instance.BattleCameraValue.LimitX.y),
            duration);
    }

    public void AdaptToY(float changeValue, float duration)
    {
        Root.transform.DOLocalMoveY(
            Mathf.Clamp(changeValue,
            GameConfig.Instance.BattleCameraValue.LimitY.x,
            GameConfig.Instance.BattleCameraValue.LimitY.y),
            duration);
    }

    public void AdaptToZ(float changeValue, float duration)
    {
        Root.transform.DOLocalMoveZ(
            Mathf.Clamp(changeValue,
            GameConfig.Instance.BattleCameraValue.LimitZ.x,
            GameConfig.Instance.BattleCameraValue.LimitZ.y),
            duration);
    }

    //------------------------save------------------------

    public Vector3 GetCameraAdaptValue()
    {
        // Each axis falls back to the configured InitCameraPos when nothing has been saved under
        // its key.
        return new Vector3(PlayerPrefs.GetFloat("CameraAdapt_X", GameConfig.Instance.BattleCameraValue.InitCameraPos.x),
            PlayerPrefs.GetFloat("CameraAdapt_Y", GameConfig.Instance.BattleCameraValue.InitCameraPos.y),
                                PlayerPrefs.GetFloat("CameraAdapt_Z", GameConfig.Instance.BattleCameraValue.InitCameraPos.z));
    }

    public void SetCameraAdaptValue(Vector3 pos)
    {
        PlayerPrefs.SetFloat("CameraAdapt_X", pos.x);
        PlayerPrefs.SetFloat("CameraAdapt_Y", pos.y);
        PlayerPrefs.SetFloat("CameraAdapt_Z", pos.z);

        // Re-read from PlayerPrefs so OldValue holds exactly what was stored.
        OldValue = GetCameraAdaptValue();
    }
}
