/*
 * Lets the player tune the battle camera with three sliders bound to CameraMono's camera adapter.
 * Update polls until the adapter exists. Then _init, once per opening, sets slider ranges from
 * GameConfig and slider values from the adapter's OldValue. Slider changes tween the camera
 * quickly. Ok stores the current root position, Cancel returns to OldValue, and Reset goes to the
 * configured start position.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCameraAdaptPanel : UISinglePanel
{
    public Slider Slider_X;
    public Slider Slider_Y;
    public Slider Slider_Z;

    /// <summary>
    /// Stays false until the adapter is found; OnLoad and Init clear it so each opening binds
    /// again. The change handlers ignore slider events until it is true.
    /// </summary>
    private bool _initAdapter;

    public override void OnLoad()
    {
        base.OnLoad();
        _initAdapter = false;
    }

    public override void Init()
    {
        base.Init();
        _initAdapter = false;
    }

    public override void Update()
    {
        base.Update();
        if (!_initAdapter && CameraMono.Instance != null && CameraMono.Instance.BattleCameraAdapter != null)
        {
            _initAdapter = true;
            _init();
        }
    }

    private void _init()
    {
        // Ranges are set before values because a Unity Slider clamps its value into [minValue,
        // maxValue]. Each Limit vector holds the minimum in x and the maximum in y.
        Slider_X.minValue = GameConfig.Instance.BattleCameraValue.LimitX.x;
        Slider_X.maxValue = GameConfig.Instance.BattleCameraValue.LimitX.y;

        Slider_Y.minValue = GameConfig.Instance.BattleCameraValue.LimitY.x;
        Slider_Y.maxValue = GameConfig.Instance.BattleCameraValue.LimitY.y;

        Slider_Z.minValue = GameConfig.Instance.BattleCameraValue.LimitZ.x;
        Slider_Z.maxValue = GameConfig.Instance.BattleCameraValue.LimitZ.y;

        Slider_X.value = CameraMono.Instance.BattleCameraAdapter.OldValue.x;
        Slider_Y.value = CameraMono.Instance.BattleCameraAdapter.OldValue.y;
        Slider_Z.value = CameraMono.Instance.BattleCameraAdapter.OldValue.z;

        // Pushes the restored values to the camera at once so the view matches the sliders.
        Invoke_ChangeX();
        Inovke_ChangeY();
        Invoke_ChangeZ();
    }

    public void Invoke_ChangeX()
    {
        if (!_initAdapter)
        {
            return;
        }
        // The 0.03-second duration makes the camera follow the slider almost directly while
        // dragging.
        CameraMono.Instance.BattleCameraAdapter.AdaptToX(Slider_X.value, 0.03f);
    }

    public void Inovke_ChangeY()
    {
        if (!_initAdapter)
        {
            return;
        }
        CameraMono.Instance.BattleCameraAdapter.AdaptToY(Slider_Y.value, 0.03f);
    }

    public void Invoke_ChangeZ()
    {
        if (!_initAdapter)
        {
            return;
        }
        CameraMono.Instance.BattleCameraAdapter.AdaptToZ(Slider_Z.value, 0.03f);
    }

    public void Invoke_Ok()
    {
        ClosePanel(true);
        // Commits the root's current local position, which reflects the slider moves, then tweens
        // to the stored value over 0.3 seconds.
        CameraMono.Instance.BattleCameraAdapter.SetCameraAdaptValue(CameraMono.Instance.BattleCameraAdapter.Root.transform.localPosition);
        var pos = CameraMono.Instance.BattleCameraAdapter.GetCameraAdaptValue();
        CameraMono.Instance.BattleCameraAdapter.AdaptTo(pos, 0.3f);
    }

    public void Invoke_Cancle()
    {
        ClosePanel(true);
        var oldPos = CameraMono.Instance.BattleCameraAdapter.OldValue;
        // Discards the slider changes by storing OldValue again and tweening back to it.
        CameraMono.Instance.BattleCameraAdapter.SetCameraAdaptValue(oldPos);
        CameraMono.Instance.BattleCameraAdapter.AdaptTo(oldPos, 0.3f);
    }

    public void Invoke_ResetCamera()
    {
        CameraMono.Instance.BattleCameraAdapter.SetCameraAdaptValue(GameConfig.Instance.BattleCameraValue.InitCameraPos);
        CameraMono.Instance.BattleCameraAdapter.AdaptTo(GameConfig.Instance.BattleCameraValue.InitCameraPos, 0.3f);
        // The sliders are read back from OldValue after the reset so the handles follow the
        // adapter.
        Slider_X.value = CameraMono.Instance.BattleCameraAdapter.OldValue.x;
        Slider_Y.value = CameraMono.Instance.BattleCameraAdapter.OldValue.y;
        Slider_Z.value = CameraMono.Instance.BattleCameraAdapter.OldValue.z;
    }
}
