/*
 * Base class for the buff types that BuffFactory builds. It holds the effect message, the resolved
 * target and the pooled visual effect, and runs a three-step life cycle. OnCreate stores the
 * message data. OnAdd is called by the owning BuffControl; it resolves the target and chooses the
 * effect name from display and skill config. OnRemove returns the effect to its pool. Buffs of the
 * same type in one control share a visual: reshowing despawns matching siblings' effects, and
 * removal passes the visual to a sibling that shows none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MSG;

public class BuffBase
{
    /// <summary>
    /// Pooled effect currently shown. It is null when nothing is shown, or when a same-type
    /// sibling's ReShowFx despawned it.
    /// </summary>
    protected FxBase _fx;
    protected IPoolObject _target;
    protected CharacterBase _character;
    protected SceneGrid _sceneGrid;
    protected BattleCardItem _battleCardItem;
    protected BattleOppoCardItem _battleOppoCardItem;
    protected msg_EffectResultData _msg;
    protected BUFF_EFFECT_TYPE _buffType;                               //buff类型
    public bool GuangHuan = false;

    protected uint _skillId;

    protected FxUtilData _fxUtilData;

    private int _cardId;
    private string _buffName;
    /// <summary>
    /// Skill id matched against the first column of a two-column buff_fx entry. OnCreate resets it
    /// to 0, so a subclass must set it before OnAdd to select any other row.
    /// </summary>
    protected int _buffFxSkillId;

    protected BuffControl _buffCtrl;
    /// <summary>
    /// True between an AddListener call and its matching ReleaseListener call.
    /// </summary>
    private bool _addListener;
    /// <summary>
    /// OnAdd clears this when the source skill's config has show_buff_fx set to 0. BuffHpTo also
    /// checks it before refreshing character state.
    /// </summary>
    protected bool _needPlayBuffFx = true;

    public FxBase Fx
    {
        get { return _fx; }
        set { _fx = value; }
    }

    public IPoolObject Target
    {
        get { return _target; }
        set { _target = value; }
    }

    public CharacterBase Character
    {
        get { return _character; }
        set { _character = value; }
    }

    public SceneGrid SceneGrid
    {
        get { return _sceneGrid; }
        set { _sceneGrid = value; }
    }

    public msg_EffectResultData Msg
    {
        get { return _msg; }
    }

    public BUFF_EFFECT_TYPE BuffType
    {
        get { return _buffType; }
        set { _buffType = value; }
    }

    public int CardId
    {
        get { return _cardId; }
    }

    /// <summary>
    /// With a null message, _cardId stays 0.
    /// </summary>
    public virtual void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        GuangHuan = false;
        _buffType = buffType;
        _msg = msg;
        _cardId = 0;
        if (_msg != null)
        {
            _cardId = _msg.src_card_id;
        }
        _skillId = skillId;
        _needPlayBuffFx = true;
        _buffFxSkillId = 0;
    }

    public string BuffName
    {
        get { return _buffName; }
    }

    /// <summary>
    /// Keeps only the one typed reference that matches the target and nulls the other three. A
    /// target of any other type leaves all four as they were.
    /// </summary>
    public virtual void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        AddListener();
        _buffCtrl = buffCtrl;
        _target = target;
        if (target as CharacterBase != null)
        {
            _character = target as CharacterBase;
            _sceneGrid = null;
            _battleCardItem = null;
            _battleOppoCardItem = null;
        }
        else if (target as SceneGrid != null)
        {
            _character = null;
            _sceneGrid = target as SceneGrid;
            _battleCardItem = null;
            _battleOppoCardItem = null;
        }
        else if (target as BattleCardItem != null)
        {
            _character = null;
            _sceneGrid = null;
            _battleCardItem = target as BattleCardItem;
            _battleOppoCardItem = null;
        } else if (target as BattleOppoCardItem != null)
        {
            _character = null;
            _sceneGrid = null;
            _battleCardItem = null;
            _battleOppoCardItem = target as BattleOppoCardItem;            
        }
        // Without a non-empty buff_fx entry for this type, no effect name is chosen and no effect
        // is spawned.
        BuffDisplayConfig.buffdisplay buffCfg = BuffDisplayConfig.FindbuffdisplayById((int)_buffType, false);
        _needPlayBuffFx = true;
        // Skill id 0 means there is no source skill, so the visual stays enabled.
        if (_skillId != 0)
        {
            SkillConfig.skill skillCfg = SkillConfig.FindskillById((int)_skillId, true);
            if (skillCfg != null && skillCfg.show_buff_fx == 0)
            {
                _needPlayBuffFx = false;
            }
        }
        if (buffCfg != null && !string.IsNullOrEmpty(buffCfg.buff_fx))
        {
            List<List<string>> strs = ToolUtils.GetSplitStringToString(buffCfg.buff_fx);
            // A single-column first row means the whole buff_fx string is the effect name.
            if (strs.Count > 0 && strs[0].Count == 1)
            {
                _buffName = buffCfg.buff_fx;
            }
            else if (strs.Count > 0 && strs[0].Count == 2)
            {
                // Two-column rows pair a skill id with an effect name. The first row's name is the
                // default, and the first row whose id equals _buffFxSkillId replaces it. Example:
                // rows (0, A) and (12, B) with _buffFxSkillId 12 give B.
                _buffName = strs[0][1];
                for (int i = 0; i < strs.Count; i++)
                {
                    int skillId = int.Parse(strs[i][0]);
                    string buffName = strs[i][1];
                    if (skillId == _buffFxSkillId)
                    {
                        _buffName = buffName;
                        break;
                    }
                }
            }
            // Only the target reference that OnAdd kept is copied, so the effect attaches to that
            // one target.
            _fxUtilData = new FxUtilData();
            if (_character != null)
            {
                _fxUtilData.Character = _character;
            }
            if (_sceneGrid != null)
            {
                _fxUtilData.SceneGrid = _sceneGrid;
            }
            if (_battleCardItem != null)
            {
                _fxUtilData.BattleCardItem = _battleCardItem;
            }
            if (_battleOppoCardItem != null)
            {
                _fxUtilData.BattleOppoCardItem = _battleOppoCardItem;
            }
            _fxUtilData.FxType = FxType.Normal;
            ReShowFx();
        }
    }

    /// <summary>
    /// Needs _buffCtrl, so it is valid only after OnAdd. It despawns its own effect and every
    /// same-type sibling effect whose object name equals this buff's name, then spawns one fresh
    /// effect for the whole group.
    /// </summary>
    public virtual void ReShowFx()
    {
        if (_fx != null)
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }
        foreach (KeyValuePair<int, BuffBase> item in _buffCtrl.Buffs)
        {
            if (item.Value.BuffType == BuffType && item.Value.Fx != null && item.Value.Fx.gameObject.name.Equals(_buffName))
            {
                item.Value.Fx.Pool.UnSpawn(item.Value.Fx);
                item.Value.Fx = null;
            }
        }
        if (_needPlayBuffFx)
        {
            _fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_buffName, _fxUtilData) as FxBase;
        }
    }

    /// <summary>
    /// Finds a same-type sibling with the same name that shows nothing; the last one found in
    /// dictionary order reshows after this effect is despawned. BuffControl takes this buff out of
    /// its dictionary before calling OnRemove, so the search cannot pick this buff itself.
    /// </summary>
    public virtual void OnRemove()
    {
        BuffBase showFxBuff = null;
        if (!string.IsNullOrEmpty(_buffName))
        {
            foreach (KeyValuePair<int, BuffBase> item in _buffCtrl.Buffs)
            {
                if (item.Value.BuffType == BuffType && item.Value.Fx == null && item.Value.BuffName.Equals(_buffName))
                {
                    showFxBuff = item.Value;
                }
            }
        }
        if (_fx != null)
        {
            _fx.OnRemoveBuff();
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }
        if (showFxBuff != null)
        {
            showFxBuff.ReShowFx();
        }
        ReleaseListener();
    }

    /// <summary>
    /// Returns true only when the flag changes, so a repeated add or release reports false.
    /// </summary>
    public virtual bool AddListener()
    {
        if (_addListener)
        {
            return false;
        }
        _addListener = true;
        return true;
    }

    public virtual bool ReleaseListener()
    {
        if (!_addListener)
        {
            return false;
        }
        _addListener = false;
        return true;
    }

    public virtual void OnUpdate() {}
    public virtual void OnMoveOver() { }
}
