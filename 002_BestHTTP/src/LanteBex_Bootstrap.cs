/*
 * Starts the game from Unity's Start: an optional intro video plays, then StartGame1 builds the
 * resource and user singletons, prepares the scene and calls GameBehaviour.Init. Scene preparation
 * happens only in the scene named Game. There it removes other objects, starts the hot-update
 * load, picks the channel from the Android application identifier and instantiates the start-up
 * prefabs. The public fields are inspector settings, some read elsewhere, such as UseLocalResource
 * in VersionUpdateManagerr.
 */
using static Define;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 启动游戏的类
/// </summary>
public class LanteBex_Bootstrap : UnitySingleton<LanteBex_Bootstrap>
{
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init0()
    {

        PlatformType = Define.PlatformType.Android;
        // Outside the Game scene everything below is skipped, yet StartGame1 still calls
        // GameBehaviour.Init afterwards.
        if (SceneManager.GetActiveScene().name != "Game")
        return;
        GameObject[] objs = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        for (int i = 0; i < objs.Length; i++)
        {
            // Unity's overloaded != makes destroyed objects compare equal to null, so children
            // already removed along with an earlier parent are skipped. Objects carrying
            // MessengerHelper or MessageCenter are kept.
            if (objs[i] != null && !objs[i].Equals(this.gameObject) && objs[i].GetComponent<MessengerHelper>() == null && objs[i].GetComponent<MessageCenter>() == null)
            {
                Debug.LogError((objs[i]).name);
                DestroyImmediate(objs[i].gameObject);
            }

        }

        Singleton<HotManager>.Instance.StartLoad0();

        if (Application.platform == RuntimePlatform.Android)
        {
            // ChannelType changes only on Android, when the identifier lacks the first substring
            // and contains one of the other two. Otherwise the inspector value stays, which is
            // AppStore by default.
            if (!Application.identifier.Contains("com.obverex.FateAndwar"))
            {
                if (Application.identifier.Contains("com.myjz.aligames"))
                {
                    ChannelType = ChannelType.UC;
                }
                else if (Application.identifier.Contains("com.myjz.mi"))
                {
                    ChannelType = ChannelType.MI;
                }

            }
        }


        List<string> prefabArr = new List<string>()
        {
            "Canvas",
            "BattleMono",
            "SceneOneShadowProjector",//白底渲染的相机
            "AudioRoot",
            "ListenerAndMgr",
            "GameConfig"
        };
        for (int i = 0; i < prefabArr.Count; i++)
        {
            // Each prefab that loads is instantiated once and a missing one is skipped silently.
            // Removing the clone suffix gives, for example, an instance named Canvas rather than
            // Canvas(Clone).
            GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/GameInit/" + prefabArr[i]); //已经把预设存在工程之中

            if (go != null)
            {
                GameObject ins = UnityEngine.Object.Instantiate(go); // 加载出实例
                ins.name = ins.name.Replace("(Clone)", string.Empty);
            }
        }
    }

    void Init1()
    {
    }


    #region 字段

    [EnumLabelAttribute("渠道")]
    public ChannelType ChannelType = ChannelType.AppStore;

    [EnumLabelAttribute("默认语言")]
    public LanguageType LanguageType;

    [SerializeField]
    [HeaderAttribute("sdk的配置参数")]
    public SDKValue SDKValue;

    public bool UseLocalResource;

    public bool EnableLog;

    private bool _initAwake = false;

    private bool _startGame = false;

    public bool CG = true;


    public static Define.PlatformType PlatformType = Define.PlatformType.Android;




    #endregion
    #region 方法



    private void Start()
    {
        StartGame0();
    }

    private void LateUpdate()
    {
    }

    public void StartGame0()
    {
        PlayCG(StartGame1);
    }


    /// <summary>
    /// ResourcesManager and ProxyUser are built before Init0 uses the resource loader, and
    /// GameBehaviour.Init runs last, on the prepared scene.
    /// </summary>
    public void StartGame1()
    {

        Singleton<ResourcesManager>.Instance.None();                    //加载
        Singleton<ProxyUser>.Instance.None();
        Singleton<ProxyUser>.Instance.Init1();
        //先执行的init1 为的是在bundle加载出来之前，同步做一些事情

        Init0();
        UnitySingleton<GameBehaviour>.Instance.Init();

    }

    /// <summary>
    /// The video controller prefab is always instantiated. The callback goes to its Play when the
    /// component exists and CG is on; otherwise it runs immediately on this call stack.
    /// </summary>
    public void PlayCG(Action callback)
    {
        GameObject ins = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Video/VideoController"));

        VideoController controller = ins.GetComponent<VideoController>();
        if (controller != null && CG)
        {
            controller.Play(callback);
        }
        else
        {
            callback();
        }
    }

    private void _StartGame()
    {
        Init0();
        UnitySingleton<GameBehaviour>.Instance.Init();

        _startGame = true;
    }

    private void Update()
    {
    }

    #endregion
}
