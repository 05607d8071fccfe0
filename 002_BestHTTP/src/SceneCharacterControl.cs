/*
 * Keeps the roster of characters in the current battle and spawns them from a character pool.
 * CreateCharacter checks the spawn grid and the model config, spawns and initialises a pooled
 * object, then records it in AllCharacters; every query and bulk operation walks that list.
 * OnRemoveBattle clears both the pool and the roster. GetOperateStateCharacters and
 * GetCharacterByCharacterType both return one reused scratch list, so a result must be consumed or
 * copied before either is called again; the taunt queries build new lists.
 */
using System;
using System.Collections.Generic;
using MSG;
using UnityEngine;

public class SceneCharacterControl : IBattleControl
{
    public SceneCharacterControl()
    {
        _pool = new CharacterPool();
    }

    /// <summary>
    /// Static, so one instance is shared by every SceneCharacterControl and by any code that reads
    /// it through the type.
    /// </summary>
    public static CharacterUtilData CharacterUtilData = new CharacterUtilData();
    private CharacterPool _pool;
    /// <summary>
    /// Roster of live characters; the setter swaps the whole list, so a reference taken earlier
    /// from the getter stops tracking the roster.
    /// </summary>
    private List<CharacterBase> _allCharacters = new List<CharacterBase>();

    public List<CharacterBase> AllCharacters
    {
        get { return _allCharacters; }
        set { _allCharacters = value; }
    }

    private CharacterBase _tempCharacter = null;
    /// <summary>
    /// Scratch fields reused by several queries to avoid allocating on each call; _tempCharacters
    /// is the list those queries hand back.
    /// </summary>
    private List<CharacterBase> _tempCharacters = new List<CharacterBase>();

    /// <summary>
    /// 对象池
    /// </summary>
    public CharacterPool Pool
    {
        get { return _pool; }
    }

    /// <summary>
    /// Nothing is prepared on entry; the pool is created in the constructor and kept across
    /// battles.
    /// </summary>
    public void OnEnterBattle()
    {
    }

    public void OnRemoveBattle()
    {
        // Clears the pool before the roster; the roster list object is kept and emptied, not
        // replaced.
        _pool.Clear();
        _allCharacters.Clear();
    }

    /// <summary>
    /// 生成角色
    /// </summary>
    /// <param name="data">初始化角色需要的数据</param>
    /// <param name="preload">是否是预加载</param>
    /// <param name="playBornFx">是否播放出生特效</param>
    /// <param name="playDynamicBone">是否播放飘带</param>
    /// <returns></returns>
    public IPoolObject CreateCharacter(CharacterUtilData data, bool preload = false, bool playBornFx = false,
        bool playDynamicBone = true, bool playBornSound = true, bool bornAndSkillTeXie = false,
        bool playNewBorn = false)
    {
        // Unless preloading, creation is refused when the spawn grid already holds a default
        // character; the check is skipped entirely while MapControl is null.
        if (BattleManager.Instance.SceneControl.MapControl != null && BattleManager.Instance.SceneControl.MapControl
                .GetSceneGrid(data.SpawnIndex).GetDefaultCharacter() != null && !preload)
        {
            RENMERIODebuger.LogError("出生点有角色，无法创建");
            return null;
        }

        var resmodel = ResModelConfig.FindresmodelById(data.ModelId);
        if (resmodel == null)
        {
            RENMERIODebuger.LogError($"模型为null 无法召唤");
            return null;
        }

        IPoolObject character = null;
        try
        {
            // A spawn failure throws here; the catch logs it and falls back to a fixed model name
            // so a character is still produced.
            character = _pool.Spawn(resmodel.model_name);
        }
        catch (Exception)
        {
            RENMERIODebuger.LogError("实例化模型错误！！！ " + resmodel.model_name);
            character = _pool.Spawn("monster2001");
        }

        (character as CharacterBase).OnInit(data, _pool, preload, playBornFx, playDynamicBone, playBornSound,
            bornAndSkillTeXie, playNewBorn);

        // The pool can hand back an object that is already in the roster, so it is added only
        // once; initialisation above runs either way.
        if (!_allCharacters.Contains(character as CharacterBase))
        {
            _allCharacters.Add(character as CharacterBase);
        }

        var card = CardConfig.FindcardById(data.CardId);

        return character;
    }

    /// <summary>
    /// 移除角色
    /// </summary>
    /// <param name="character"></param>
    public void RemoveCharacter(CharacterBase character)
    {
        // Only drops the entry from the roster; the pooled object itself is left as it is.
        _allCharacters.Remove(character);
    }

    /// <summary>
    /// 通过操作类型获取角色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<CharacterBase> GetOperateStateCharacters(CharacterOperateStateType type)
    {
        // Clears the shared scratch list, so a list returned by an earlier call to this method or
        // to GetCharacterByCharacterType is emptied as well.
        _tempCharacters.Clear();
        foreach (var allCharacter in _allCharacters)
        {
            _tempCharacter = allCharacter;
            if (_tempCharacter.CharacterOperateStateType == type)
            {
                _tempCharacters.Add(_tempCharacter);
            }
        }

        return _tempCharacters;
    }

    /// <summary>
    /// 修改角色的操作状态
    /// </summary>
    /// <param name="type"></param>
    public void ChangeCharactersOperateState(CharacterOperateStateType type)
    {
        foreach (var allCharacter in _allCharacters)
        {
            allCharacter.ChangeOperateStateType(type);
        }
    }

    /// <summary>
    /// 修改所有角色碰撞器开关
    /// </summary>
    /// <param name="enable"></param>
    public void SetAllCharacterColliderEnable(bool enable)
    {
        foreach (var allCharacter in _allCharacters)
        {
            _tempCharacter = allCharacter;
            _tempCharacter.SetBoxColliderEnable(enable, 10);
        }
    }

    public CharacterBase GetSummoner(uint playerId)
    {
        for (int i = 0; i < _allCharacters.Count; ++i)
        {
            // Only the entry of type Summoner counts as a player's summoner; the first match in list
            // order wins.
            if (_allCharacters[i].CharacterUtilData.PlayerId == playerId && _allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Summoner)
                return _allCharacters[i];
        }

        return null;
    }

    public List<CharacterBase> GetCharacterForBeTaunted()
    {
        // Builds a fresh list on each call; a character qualifies when its BeTauntedTo collection
        // is non-empty.
        List<CharacterBase> charList = new List<CharacterBase>();
        foreach (var allCharacter in _allCharacters)
        {
            if (allCharacter.CharacterUtilData.CharacterEffState.BeTauntedTo.Count > 0)
            {
                charList.Add(allCharacter);
            }
        }

        return charList;
    }

    public List<CharacterBase> GetCharacterByCharacterType(CharacterType characterType)
    {
        // Shares the scratch list with GetOperateStateCharacters, so the same reuse rule applies.
        _tempCharacters.Clear();
        foreach (var allCharacter in _allCharacters)
        {
            _tempCharacter = allCharacter;
            if (_tempCharacter.CharacterUtilData.CharacterType == characterType)
            {
                _tempCharacters.Add(_tempCharacter);
            }
        }

        return _tempCharacters;
    }

    public CharacterBase GetFeiShowCharacter(uint groupId)
    {
        // Returns the first roster entry, in list order, that has FeiShow set and the given group
        // id, or null.
        foreach (var allCharacter in _allCharacters)
        {
            _tempCharacter = allCharacter;
            if (_tempCharacter.FeiShow && _tempCharacter.CharacterUtilData.GroupId == groupId)
            {
                return _tempCharacter;
            }
        }

        return null;
    }

    /// <summary>
    /// 修改可操作角色颜色
    /// </summary>
    /// <param name="startColor"></param>
    /// <param name="endColor"></param>
    /// <param name="changeTime"></param>
    /// <param name="lastTime"></param>
    /// <param name="force"></param>
    public void ChangeSceneColor(Color startColor, Color endColor, float changeTime,
        float lastTime, int level = 0, bool force = false, bool needRewind = true)
    {
        // Without force, characters in either targetable state keep their colour; a character in
        // CanBeTakeSkilled is skipped unless force is true, while a Normal one is recoloured.
        foreach (var allCharacter in AllCharacters)
        {
            if ((allCharacter.CharacterOperateStateType == CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked ||
                 allCharacter.CharacterOperateStateType == CharacterOperateStateType.CanBeTakeSkilled) && !force)
            {
            }
            else
            {
                allCharacter.CharacterShaderBase.ChangeSceneColor(startColor, endColor, changeTime, lastTime, level,
                    needRewind);
            }
        }
    }

    /// <summary>
    /// 通过heroId查找角色
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public CharacterBase FindCharacterByHeroId(int heroId)
    {
        // Compares heroId against HeroIndex, skips null roster entries, and returns the first
        // match.
        for (int i = 0; i < AllCharacters.Count; i++)
        {
            if (AllCharacters[i] != null && AllCharacters[i].CharacterUtilData.HeroIndex == heroId)
            {
                return AllCharacters[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 查找本方当前被嘲讽的角色
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public List<CharacterBase> FindTauntCharacters(uint playerId)
    {
        // Builds a new list on each call, holding the given player's characters whose Taunt flag
        // is set.
        List<CharacterBase> chars = new List<CharacterBase>();
        for (int i = 0; i < AllCharacters.Count; i++)
        {
            if (AllCharacters[i] != null && AllCharacters[i].CharacterUtilData != null &&
                AllCharacters[i].CharacterUtilData.CharacterEffState.Taunt &&
                AllCharacters[i].CharacterUtilData.PlayerId == playerId)
            {
                chars.Add(AllCharacters[i]);
            }
        }

        return chars;
    }

    /// <summary>
    /// 大招表现开始
    /// </summary>
    public void OnTeXieStart()
    {
        // Notifies each character's UI, skipping null entries and characters without a UI;
        // OnTeXieEnd follows the same pattern.
        for (int i = 0; i < AllCharacters.Count; i++)
        {
            if (AllCharacters[i] != null && AllCharacters[i].CharacterUIBase != null)
            {
                AllCharacters[i].CharacterUIBase.OnTeXieStart();
            }
        }
    }

    /// <summary>
    /// 大招表现结束
    /// </summary>
    public void OnTeXieEnd()
    {
        for (int i = 0; i < AllCharacters.Count; i++)
        {
            if (AllCharacters[i] != null && AllCharacters[i].CharacterUIBase != null)
            {
                AllCharacters[i].CharacterUIBase.OnTeXieEnd();
            }
        }
    }
}
