/*
 * Provides an on-screen tuning panel that drives the main camera from four SliderItem controls.
 * Init seeds each slider from the camera's current value and gives it a fixed range. Every frame,
 * Update writes all four slider values back to the camera, so the sliders keep control for as long
 * as the panel runs. Invoke_Btn only hides or shows the slider group and does not stop these
 * writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraTestUI : BaseUI
{
    public SliderItem item1;
    public SliderItem item2;
    public SliderItem item3;
    public SliderItem item4;
    public GameObject Sliders;

    public Text BtnText;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }
    
    public override void Init()
    {
        base.Init();
        // The ranges here bound the values Update later writes: field of view 1 to 179, local Z
        // -300 to 0, local Y 80 to 200, X rotation 1 to 90.
        item1.Init("FieldOfView(1~179)",Camera.main.fieldOfView,1,179);
        item2.Init("相机前后平移(Z)(-300~0)",Camera.main.transform.localPosition.z,-300,0);
        item3.Init("相机上下平移(Y)(80~200)",Camera.main.transform.localPosition.y,80,200);
        item4.Init("相机角度(X)(1~90)",Camera.main.transform.localEulerAngles.x,1,90);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }
    
    public override void UpdateUI()
    {
        base.UpdateUI();
        if (!_openState)
        {
            BtnText.text = "打开调节面板";
        }
        else
        {
            BtnText.text = "关闭调节面板";
        }
        Sliders.gameObject.SetActive(_openState);
    }

    /// <summary>
    /// Starts true, so the sliders are visible when the panel first appears.
    /// </summary>
    private bool _openState = true;

    public void Invoke_Btn()
    {
        _openState = !_openState;
        UpdateUI();
    }

    public override void Update()
    {
        base.Update();
        Camera.main.fieldOfView = item1.ProvideValue();
        // Only Y and Z come from the sliders; the camera's current X position is kept.
        Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x,item3.ProvideValue(),item2.ProvideValue());
        // Only the X rotation comes from a slider; the Y and Z angles are carried over unchanged.
        Camera.main.transform.localEulerAngles = new Vector3(item4.ProvideValue(),Camera.main.transform.localEulerAngles.y,Camera.main.transform.localEulerAngles.z);
    }
}
