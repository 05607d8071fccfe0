/*
 * Scene singleton holding the UI roots, the two UI cameras, the effect templates and the
 * scene-camera toggles. Its Awake sizes both UI cameras' clip range to fit the depth at which
 * panels are placed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRoot :UnitySingleton<UIRoot>
{
    public EventSystem EventSystem;

    //所有UI根节点
    public Transform OpenedRoot;
    public Transform ClosedRoot;
    public List<UIEffect> UIEffects;
    //阴影相机
    public Camera UICamera;
    //最上层相机
    public  Camera UITopCamera;

    //阻止特效对UI的影响
    private Camera mainCamera;
    public Camera CameraBac;
    public PostEffectBase PostEffectBase;

    //偏移
    private int PanelOffset=100;
    //放置界面
    [Header("面板距离")]
    public int PanelDistance = 500;

    void Awake()
    {
        // With the default values this gives 20 * 500 + 100 = 10100, room for twenty panel
        // distances plus the offset.
        int far = 20 * PanelDistance + PanelOffset;
        SetClippingPlaned(this.UICamera,far);
        SetClippingPlaned(this.UITopCamera, far);
      
    }

    // Use this for initialization
    void Start()
    {
    }

    private void SetClippingPlaned(Camera target,int farClipPlane)
    {
        if (target!=null)
        {
            target.transform.localPosition = Vector3.zero;
            // A negative near plane of -100 keeps content placed just behind the camera visible.
            target.nearClipPlane = -PanelOffset;
            target.farClipPlane = farClipPlane;
        }
    }


    //克隆UI效果出来
    public UIEffectData CloneUIEffects(string effect)
    {
        UIEffectData uiEffectData = null;
        if (!string.IsNullOrEmpty(effect))
        {
            // Linear search by GameObject name; the first matching template wins, and the result
            // is null for an empty name or no match.
            for (int i = 0, max = UIEffects.Count; i < max; i++)
            {
                if (UIEffects[i].gameObject.name == effect)
                {
                    uiEffectData = UIEffects[i].UIEffectData.Clone();
                    break;
                }
            }
        }
        return uiEffectData;
    }


    public void SetPostEffectBase(bool status)
    {
        if(this.PostEffectBase!=null)
        {
            this.PostEffectBase.enabled = status;
        }
    }

    public void SetMainCamera(bool hide)
    {
        // Camera.main is looked up on first use and cached; if no camera is found, the lookup is
        // retried on the next call.
        if(mainCamera==null)
        {
            mainCamera = Camera.main;
        }
        if(mainCamera!=null)
        {
            // Passing true turns the scene camera off.
            mainCamera.enabled = !hide;
        }
    }
}
