/*
 * Runs role creation: it shows a summoner model, fills the name field with a random three-part
 * name, validates the chosen name and sends the create request. Init builds a random name,
 * registers the proxy callbacks for a duplicate name and for success, and spawns the model through
 * a CharacterPool created in OnLoad. A successful creation asks for the client base version and
 * enters the game when no update is needed. Close returns the model to its pool and clears the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// 选择角色界面
/// </summary>
public class RoleChoicesUI : BaseUI
{
    #region InspectorDeclare
    public InputField NameInput;
    public Text RoleName;
    public Text RoleIntroduction;
    public Image RoleIco;
    #endregion
    #region
    string _playerName = string.Empty;
    System.Random nameRandom;
    /// <summary>
    /// 名字表第一列总数
    /// </summary>
    int firstNameTotalNum;
    /// <summary>
    /// 名字表第二列总数
    /// </summary>
    int secondNameTotalNum;
    /// <summary>
    /// 名字表第三列总数
    /// </summary>
    int thirdNameTotalNum;

    string firstName = string.Empty;
    string secondName = string.Empty;
    string thirdName = string.Empty;

    private SummonerFigureConfig.summonerfigure _summonerfigure;
    private CharacterBase _character;

    private CharacterPool _characterPool;

    private int _oldModelId = -1;
    #endregion

    public CharacterBase Character
    {
        get { return _character; }
    }

    /// <summary>
    /// Only spawns when no model is held; it looks up figure 10001 and places the loaded model at a
    /// fixed position, scale and facing.
    /// </summary>
    public void OnSelect()
    {
        if (this._character == null)
        {
            if (this._character != null)
            {
                this._character.Pool.UnSpawn(this._character);
                this._character = null;
            }
            _summonerfigure = SummonerFigureConfig.FindsummonerfigureById(10001, true);
            if (_character == null || _oldModelId != _summonerfigure.id)
            {
                _character = LoadSummoner(_summonerfigure.model);
                _character.transform.localPosition = new Vector3(-1.25f, 0.074f, -4.524f);
                _character.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                _character.RootTrans.localEulerAngles = new Vector3(0, -180, 0);
                _character.transform.localEulerAngles = Vector3.zero;
                _oldModelId = _summonerfigure.model;
            }
        }
    }

    public override void Init()
    {
        base.Init();
        Invoke_RandName();
        // Both callbacks are registered on every Init, and JudeHeavyName can lead back to Init,
        // which also rolls a new name.
        Singleton<ProxyGameRoleData>.Instance.SetHeavyName(JudeHeavyName);
        Singleton<ProxyGameRoleData>.Instance.SetCreateRoleSucceedCallBack(CreateRoleSucceed);
        OnSelect();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _characterPool = new CharacterPool();

    }

    public void Invoke_RandName()
    {
        nameRandom = new System.Random();
        Dictionary<int, RandomNameCNConfig.randomnamecn> nameBook = RandomNameCNConfig.GetDict();
        foreach (var item in nameBook.Values)
        {
            // The row with id 0 holds the counts of each name column, parsed as integers, rather
            // than name parts.
            if (item.id == 0)
            {
                firstNameTotalNum = Convert.ToInt32(item.randomname_part1);
                secondNameTotalNum = Convert.ToInt32(item.randomname_part2);
                thirdNameTotalNum = Convert.ToInt32(item.randomname_part3);
                break;
            }
        }

        // Random.Next excludes its upper bound, so with a count of 5 the ids drawn are 1 to 4.
        RandomNameCNConfig.randomnamecn namePart1 = RandomNameCNConfig.FindrandomnamecnById(nameRandom.Next(1, firstNameTotalNum), false);
        firstName = namePart1.randomname_part1;

        RandomNameCNConfig.randomnamecn namePart2 = RandomNameCNConfig.FindrandomnamecnById(nameRandom.Next(1, secondNameTotalNum), false);
        secondName = namePart2.randomname_part2;

        RandomNameCNConfig.randomnamecn namePart3 = RandomNameCNConfig.FindrandomnamecnById(nameRandom.Next(1, thirdNameTotalNum), false);
        thirdName = namePart3.randomname_part3;

        // The three parts are joined without separators and also stored as the current name, so
        // creating a role works without editing the field.
        _playerName = firstName + secondName + thirdName;
        NameInput.text = _playerName;
    }

    public void Invoke_InputName()
    {
        // Edits reach _playerName only through this handler, so the name sent is the last value it
        // copied.
        _playerName = NameInput.text;
    }

    public void Invoke_CreateRole()
    {
        if (string.IsNullOrEmpty(_playerName))
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.RoleChoicesUILeastChar, TextUtil.OK);
            return;
        }
        // Length is measured by ToolUtils.getStringLength and must lie from 3 to 21; an empty name
        // gets the same too-short message.
        int _nameLength = ToolUtils.getStringLength(_playerName);
        if (_nameLength> 21)
        {
            RENMERIODebuger.Log(_nameLength, string.Empty);
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.RoleChoicesUIExcessLength, TextUtil.OK);
            return;
        }
        if(_nameLength<3)
        {
            RENMERIODebuger.Log(_nameLength, string.Empty);
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.RoleChoicesUILeastChar, TextUtil.OK);
            return;
        }
        // A name holding any of the listed brackets, punctuation marks, quotes or slashes, or any
        // whitespace, is refused.
        string pattern = @"[\(\)\（\）\[\]\【\】\{\}\《\》\<\>\,\，\.\。\?\？\“\” \\\'\‘\’\;\；\`\&\|\s\!\\/\:\：\~\%\*\=\。]";

        if (Regex.IsMatch(_playerName, pattern))
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.RoleChoicesUIIllegalChar, TextUtil.OK);
        }
        else
        {
            _playerName.Trim();  
            // A waiting screen is opened before the request, and the figure id sent is the one
            // OnSelect looked up.
            WaitingUI.Instance.OpenWaitingUI(null, 5, 93, 5);
            Singleton<ProxyGameRoleData>.Instance.ReqCreateRole(_playerName, Singleton<ProxyLogin>.Instance.LoginMsg.uid, Singleton<ProxyLogin>.Instance.selectServer.server_id, _summonerfigure.id);
        }
    }

    private void JudeHeavyName()
    {
        // The proxy's error_msg is looked up as a prompt id; if one is found its remark is shown
        // with Init passed as the tooltip's callback.
        PromptConfig.prompt prompt = PromptConfig.FindpromptById(Singleton<ProxyGameRoleData>.Instance.error_msg, false);
        if (prompt != null)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, prompt.remark, Init);
        }
    }

    private void CreateRoleSucceed()
    {
        // The game is entered only when the version check reports no update needed; otherwise
        // nothing more happens here.
        VersionClientManager.Instance.ReqClinetBaseVersion((bool needUpdate) => {
            if (!needUpdate)
            {
                Singleton<ProxyLogin>.Instance.ReqEnterGame();  
            }
            return;
        });
    }

    /// <summary>
    /// Returns any held model to its pool, then spawns the resmodel's model name from this screen's
    /// pool, adds or reuses a TouchRotate and points it at the root transform; null comes back when
    /// the config or the spawn is missing.
    /// </summary>
    private CharacterBase LoadSummoner(int modelId)
    {
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
            _character = null;
        }
        ResModelConfig.resmodel resmodel = ResModelConfig.FindresmodelById(modelId, false);
        if (resmodel != null)
        {
            CharacterBase character = _characterPool.Spawn(resmodel.model_name) as CharacterBase;
            CharacterUtilData data = new CharacterUtilData();
            data.ModelId = resmodel.id;
            if (character != null)
            {
                character.OnInit(data, _characterPool, false, true, true, true, false);
                if (SceneOneShadowProjector.Instance != null)
                {
                    SceneOneShadowProjector.Instance.SetObj(character.transform);
                }
                character.RootTrans.localEulerAngles = new Vector3(0, -180, 0);
                TouchRotate _tr = character.gameObject.GetComponent<TouchRotate>();
                if ( _tr == null)
                {
                    _tr = character.gameObject.AddComponent<TouchRotate>();
                }

                _tr.Init(character.RootTrans,true);
                _tr.enabled = true;
                return character;
            }
        }
        return null;
    }
    private void _loadSceneSync()
    {
        // Progress callback for the scene load, copying its percentage to the loading bar.
        LoadingUI.Instance.SetCurValue(BattleMono.Instance.SceneMono.LoadSceneControl.Percent);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
            _character = null;
        }

        _characterPool.Clear();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();

        // Closing loads the selection scene additively and starts the loading screen, which
        // _loadSceneSync then keeps updated.
        Singleton<ProxyLogin>.Instance.HaveXuanRenJieMian = false;

        BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(string.Empty, UnityEngine.SceneManagement.LoadSceneMode.Additive, _loadSceneSync, GameConfig.Instance.SceneValue.SelectRoleSceneName);

        List<LoadingTriggerPoint> pointList2 = new List<LoadingTriggerPoint>();

        LoadingUI.Instance.StartLoading(null, null, true, false, true);
    }
}
