/*
 * Holds the global runtime settings for the game as one scene-persistent MonoBehaviour, most of
 * them inspector-tuned flags, timings, positions and nested parameter blocks for battle, UI and
 * scenes. Awake publishes the component through the static Instance, classifies the screen shape
 * and loads language data. Each frame it forwards Update and LateUpdate to the ProxyBattle
 * singleton and applies one-shot requests raised through BattleCharacterValue. It also downloads
 * audio clips from a URL in a coroutine and hands them to a caller-supplied callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameConfig : MonoBehaviour
{
    #region const
    [Header("战斗_关卡_必胜")]
    public bool LoseToWinInStage = false;

    [Header("战斗出场展示_取消")]
    public bool BattleEnter_Cancle = false;

    [Header("战斗出场展示_透明变白(白变透明)时间")]
    public float BattleEnter_JianBianTime1 = 0.5f;

    [Header("战斗出场展示_白色持续时间")]
    public float BattleEnter_JianBianLastTime = 0.5f;

    [Header("战斗_卡牌效果数值")]
    public BattleCardOperateDisplayData BattleCardOperateDisplayData;
    [Header("卡牌操作类型")]
    public CardOperateType CardOperateType;
    

    [Header("引导教学静态数据")]
    public GuideStaticData GuideStaticData;

    [Header("支付购买静态数据")]
    public PayStaticData PayStaticData;

    public bool DebugGridRender = false;

    private bool _destroy = false;


    [Header("面板距离")]
    public int PanelDistance = 500;

    public UIType TestUIType;

    public bool CameraTestUI;

    [Header("主界面_召唤师位置")]
    public Vector3 Main_RolePos = new Vector3(0, -0.2f, -3.3f);

    [Header("主界面_召唤师大小")]
    public Vector3 Main_RoleScale = new Vector3(1.15f, 1.15f, 1.15f);

    public Vector3 Main_ArtifactPos = new Vector3(-1.8f, 0.6f, -1.93f);

    public Vector3 Main_ArtifactScale = new Vector3(0.84f, 0.84f, 0.84f);

    #endregion

    #region var

    /// <summary>
    /// Assigned in Awake. If a second GameConfig wakes, it replaces the first here, so the last one
    /// to wake wins.
    /// </summary>
    public static GameConfig _instance;
    [Header("自动测试_战斗")]
    public bool AutoTest_Fight = false;
    [Header("战场_查看卡牌参数")]
    public BattleWatchCardParam BattleWatchCardParam;
    [Header("战场_卡面参数")]
    public BattleCardShowParam BattleCardShowParam;
    [Header("战场_能量面板参数")]
    public BattleEnergyPanelValue BattleEnergyPanelValue;
    [Header("战场_角色参数")]
    public BattleCharacterValue BattleCharacterValue;
    [Header("战场_UI参数")]
    public BattleUIValue BattleUIValue;
    [Header("战场_镜头参数")]
    public BattleCameraValue BattleCameraValue;

    [Header("战场_召唤师受击震动")]
    public List<BattleSummonerHit> BattleSummonerHit;

    [Header("场景数据")]
    public SceneValue SceneValue;

    public bool isShowFPS = true;

    public bool isShowPing = true;

    [Header("TalkingData数据配置")]
    public TalkingDATA TalkingDATA;

    [Header("熱更參數")]
    public HotValue HotValue;

    [Header("测试关卡")]
    public uint Test_StageId = 100101;

    [Header("测试对话")]
    public int Test_PoltId = -1;

    [Header("剧情开关")]
    public bool PoltEnable = true;

    [Header("测试场景")]
    public string Test_SceneName = string.Empty;

    [Header("测试战斗台子")]
    public string Test_TaiZiName = string.Empty;

    [Header("cg打开")]
    public bool CG = true;

    [Header("卡牌编辑 缩放大小")]
    public float CardEditScale = 0.5f;

    [Header("CardViewPanel 卡牌缩放大小")]
    public float CardViewScale = 0.5f;

    #endregion

    #region Config(test)
    [Header("角色高清投影")]
    public bool Projector = true;

    [Header("战斗_辅助推荐最大等级")]
    public int Battle_TuiJianMaxLevel = 9;

    [Header("自动战斗时候随机卡组")]
    public bool RandomCardGroupIfAutoTest = true;

    [Header("关卡怪物们出场间隔")]
    public float StageMonstersAppearJianGe = 0.7f;
    #endregion

    public Define.PhoneType PhoneType; 

    public bool ForceReadLocalScene;

    public bool BattleLog;

    #region life

    private void Awake()
    {
        // The object must survive scene loads so that Instance, and the per-frame forwarding to
        // ProxyBattle, stay valid across scenes.
        DontDestroyOnLoad(gameObject);
        // Set before Init and AddListener run, so code they reach can already use Instance.
        _instance = this;
        Init();
        AddListener();
    }

    private void Start()
    {
        // Auto-rotation is left on but limited to the two landscape orientations, so the device
        // flips between them and never turns to portrait.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    #endregion
    #region methods

    public static GameConfig Instance
    {
        get
        {
            // Returns null until some GameConfig's Awake has run.
            return _instance;
        }
    }

    private void Init()
    {
        // The cast to float keeps integer division from truncating; 1920/1080 would give 1.
        // Examples: 2436x1125 gives 2.17, so Normal; 2048x1536 gives 1.33, so iPad; 1920x1080
        // gives 1.78, so the last branch.
        if ((float)Screen.width / Screen.height >= 2.0f)
        {
            PhoneType = Define.PhoneType.Normal;
        }
        else if ((float)Screen.width / Screen.height <= 1.5f)
        {
            PhoneType = Define.PhoneType.iPad;
        }
        else
        {
            PhoneType = Define.PhoneType.Normal;
        }
        LanguageConfig.GetDict();
    }

    public void AddListener()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            
        }
        Singleton<ProxyBattle>.Instance.Update();
        if (BattleCharacterValue!=null)
        {
            // ChangeAtSoon is a one-shot request that turns outlines on for every character in the
            // current battle scene.
            if (BattleCharacterValue.ChangeAtSoon)
            {
                if (Singleton<BattleManager>.Instance.IsEnterBattle)
                {
                    foreach (var item in Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters)
                    {
                        item.CharacterShaderBase.HandleOutline(true);
                    }
                }
                // The flag is cleared even when no battle is running, so a request made outside
                // battle is dropped rather than kept for later.
                BattleCharacterValue.ChangeAtSoon = false;
            }
        }
    }
    private void LateUpdate()
    {
        Singleton<ProxyBattle>.Instance.LateUpdate();
    }
    #endregion

    #region 加载外部资源

    public void LoadAudio(LoadAudioResultData data)
    {
        // The coroutine is started by its name as a string, so renaming _loadAudio breaks this
        // call without a compile error.
        StartCoroutine("_loadAudio", data);
    }

    public IEnumerator _loadAudio(LoadAudioResultData data)
    {
        WWW www = new WWW(data.url);
        // Yielding the WWW suspends the coroutine until the download has finished.
        yield return www;
        AudioClip audioClip = www.GetAudioClip();
        // The callback runs only when a clip was produced, so the caller gets no notice when
        // loading fails.
        if (audioClip != null)
        {
            data.callback(audioClip);
        }
    }

    #endregion
}

/// <summary>
/// Pairs the URL to fetch with the callback that LoadAudio hands the resulting AudioClip to.
/// </summary>
public class LoadAudioResultData
{
    public string url;
    public Action<AudioClip> callback;
}

[Serializable]
public class TalkingDATA
{
    [Header("Key")]
    public string Key;
}

[Serializable]
public class ChannelData
{
    /// <summary>
    /// Platform and channel are hidden from the inspector and keep their defaults, Android and
    /// AppStore, unless code sets them. Only the district is editable there.
    /// </summary>
    [HideInInspector]
    public Define.PlatformType PlatformType = Define.PlatformType.Android;

    [HideInInspector]
    public ChannelType ChannelType = ChannelType.AppStore;

    [Header("地区")]
    public DistrictType DistrictType = DistrictType.ChineseMainland;
}
