using UnityEngine;

/// <summary>
/// 白底渲染的相机: the shadow projector of the main-screen model (prefab GameInit/SceneOneShadowProjector),
/// reachable through Instance while it exists.
/// </summary>
public class SceneOneShadowProjector : MonoBehaviour
{
    public static SceneOneShadowProjector Instance { get; private set; }

    public DynamicShadowProjector.DrawTargetObject DrawTargetObject;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// The shadow follows this model from now on.
    /// </summary>
    public void SetObj(Transform obj)
    {
        if (DrawTargetObject != null)
        {
            DrawTargetObject.target = obj;
            DrawTargetObject.gameObject.SetActive(obj != null);
        }
    }
}
