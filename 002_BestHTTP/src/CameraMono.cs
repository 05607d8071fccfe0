/*
 * Sets up the main scene camera when it awakens. It fits the field of view to the screen's aspect
 * ratio, publishes itself through the static Instance and finds the root transform by name if it
 * is unassigned. It also creates the battle camera adapter from a prefab. Screen shakes go through
 * DOTween, and the single stored shake tweener lets a new shake replace the running one, while
 * destroying this component also destroys the adapter it created.
 */
using DG.Tweening;
using UnityEngine;

public class CameraMono : MonoBehaviour
{
    public Transform MainCameraRoot;
    public Transform Camera_ShakeRoot;
    public Camera MainCamera;
    public Camera SceneUI_Camera; //用于播放过场等
    public static CameraMono Instance;
    public Transform DoTweenShakeRoot; //本地震动的物体
    protected Tweener shakeTweener;
    public bool CanAdapt = true;

    private void Awake()
    {
        _calCameraFieldOfView();
        Instance = this;
        if (MainCameraRoot == null)
        {
            GameObject go = GameObject.Find("MainCameraRoot");
            if (go != null)
            {
                MainCameraRoot = go.transform;
            }
        }

        _initBattleCameraAdapter();
    }

    #region 相机FOV计算
    private float _x1 = 1.7777778f;
    public float _y1 = 20f;
    private float _x2 = 2.1653333f;
    public float _y2 = 16f;
    private float _paramA = 0;
    private float _paramB = 0;

    // 相机FOV计算
    private void _calCameraFieldOfView()
    {
        // With the default endpoints, FOV is a straight line through (aspect 1.7777778, FOV 20)
        // and (2.1653333, 16). That gives a slope of about -10.32 and an intercept of about 38.35,
        // so an aspect of 2.0 gives a FOV of about 17.7.
        _paramA = (_y1 - _y2) / (_x1 - _x2);
        _paramB = _y1 - (_x1 * _paramA);
        float result = _paramA * ((float)Screen.width / Screen.height) + _paramB;
        MainCamera.fieldOfView = result;
        if (SceneUI_Camera != null)
            SceneUI_Camera.fieldOfView = result;
    }
    #endregion

    /// <summary>
    /// Any running shake is killed first so that two shakes do not stack on the camera.
    /// </summary>
    public void ShakeMainCamera(float time, float strength, int vibrato = 30, float randomness = 90)
    {
        ShakeOff();
        this.shakeTweener = this.MainCamera.DOShakePosition(time, (float)strength, vibrato, randomness);
    }

    public void ShakeOff()
    {
        if (this.shakeTweener != null && this.shakeTweener.IsActive())
        {
            this.shakeTweener.Kill();
        }
    }



    #region 动态相机数值表更新
    private BattleCameraAdapter _battleCameraAdapter;
    public BattleCameraAdapter BattleCameraAdapter
    {
        get
        {
            return _battleCameraAdapter;
        }
    }

    private void _initBattleCameraAdapter()
    {
        // This is skipped when an adapter already exists or CanAdapt is false. MainCameraRoot must
        // be set or found by this point, because its GameObject becomes the adapter's Root.
        if (_battleCameraAdapter == null && CanAdapt)
        {
            GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Camera/BattleCameraAdapter", true, false);

            GameObject go = GameObject.Instantiate(prefab);
            go.gameObject.name = "BattleCameraAdapter";
            _battleCameraAdapter = go.GetComponent<BattleCameraAdapter>();
            _battleCameraAdapter.Init();
            _battleCameraAdapter.Root = MainCameraRoot.gameObject;
        }
    }

    /// <summary>
    /// The adapter is instantiated without a parent, so it is not destroyed along with this object
    /// and has to be removed here.
    /// </summary>
    private void OnDestroy()
    {
        if (_battleCameraAdapter != null)
        {
            GameObject.Destroy(_battleCameraAdapter.gameObject);
        }
    }
    #endregion
}
