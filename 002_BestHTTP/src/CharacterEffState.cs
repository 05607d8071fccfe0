/*
 * Derives a character's combat status flags from its buff controller and tracks its per-round
 * action flags, and it notifies the owning character or battle code when some of those change.
 * Stun, shield, silence, no-move and HuaXu are read live from buffs on every access. Stone, Taunt
 * and the round flags keep cached state, and their setters trigger visuals, taunt handling or UI
 * refreshes. CanMove, CanNormalAttack and CanBackSkill combine these flags with the character type
 * to decide which actions are allowed. The constructor's character is used by almost every member,
 * so it must be set before any property is read.
 */
using MSG;
using System.Collections.Generic;

[System.Serializable]
public class CharacterEffState
{
    private CharacterBase _character;

    public CharacterEffState(CharacterBase character)
    {
        _character = character;
    }
    
    public bool Stun
    {
        get
        {
            return _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_Not_All);
        }
    }

    public bool DivineShield
    {
        get
        {
            return _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_Shield);
        }
    }

    public bool Silent
    {
        get
        {
            return _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_Silence);
        }
    }

    public bool NotMove
    {
       get
        {
            return _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_Not_Move);
        }
    }

    public bool HuaXu
    {
        get
        {
            return _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_TrunFalse);
        }
    }

    /// <summary>
    /// Petrification cache plus scratch flags used by the Stone setter to detect a change since the
    /// last assignment.
    /// </summary>
    bool _stone = false;
    bool _temp = false;
    bool _has = false;

    /// <summary>
    /// Assigning any value re-reads the petrification buff. The shader, animator and skill display
    /// are updated only when that result differs from the cached one. Example: cached false and a
    /// petrification buff present gives stone shader on and animator speed 0. Assigning again while
    /// the buff is still present changes nothing.
    /// </summary>
    public bool Stone
    {
        set
        {
            _temp = false;
            _has = _character.BuffCtrl.HaveBuffsByType(MSG.BUFF_EFFECT_TYPE.BET_Petrification);
            if (_has!= _stone)
            {
                _temp = true;
            }
            _stone = _has;
            if (_temp)
            {
                _character.CharacterShaderBase.ChangeStone(_stone);
                _character.Animator.speed = (_stone == true) ? 0 : 1;
                _character.CharacterUIBase.UpdateTakeSkillDisplay();
            }
        }

        get
        {
            return _stone;
        }
    }

    /// <summary>
    /// Characters that have taunted this one. Each add or remove reports to the character whether
    /// any taunter remains.
    /// </summary>
    List<CharacterBase> _beTauntedTo = new List<CharacterBase>();//被勇气了目标(受伤害处理)
    public List<CharacterBase> BeTauntedTo { get { return _beTauntedTo; } set { _beTauntedTo = value; } }

    /// <summary>
    /// Duplicates are skipped, so the character is notified only when the list actually grows.
    /// </summary>
    public void AddBeTauntedTo(CharacterBase character)
    {
        if (!BeTauntedTo.Contains(character))
        {
            BeTauntedTo.Add(character);
            _character.OnBeTauntTo(BeTauntedTo.Count > 0);
        }
    }

    public void RemoveBeTauntedTo(CharacterBase character)
    {
        if (BeTauntedTo.Contains(character))
        {
            BeTauntedTo.Remove(character);
            UnityEngine.Debug.LogError("Removeeeeeeeeeeeeeee");
            _character.OnBeTauntTo(BeTauntedTo.Count > 0);
        }
    }

    /// <summary>
    /// Does nothing on an empty list, which avoids a redundant false notification.
    /// </summary>
    public void RemoveAllBeTauntedTo()
    {
        if (BeTauntedTo.Count > 0)
        {
            BeTauntedTo.Clear();
            _character.OnBeTauntTo(BeTauntedTo.Count > 0);
        }
    }

    bool _taunt = false;//勇气(这里会同时修改受影响目标状态)

    /// <summary>
    /// Only real transitions do work. Going from false to true applies this character's taunt.
    /// Going from true to false re-runs taunted handling for every character the scene reports as
    /// taunted, so their state is rebuilt without this taunter. Setting the same value again only
    /// stores it.
    /// </summary>
    public bool Taunt
    {
        get
        {
            return _taunt;
        }
        set
        {
            if (!_taunt && value)
            {
                _taunt = value;
                BattleUtil.HandleTaunt(_character);
            }
            else if (_taunt && !value)
            {
                _taunt = value;
                List<CharacterBase> tauntedList = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterForBeTaunted();
                for (int i = 0; i < tauntedList.Count; i++)
                {
                    CharacterBase tc = tauntedList[i];
                    BattleUtil.HandleTaunted(tc);
                }
            }
            else
            {
                _taunt = value;
            }
        }
    }

    bool _movedInThisRound = false;//在此轮中是否已经移动过
    /// <summary>
    /// The setter notifies the character on every assignment, even when the value is unchanged, so
    /// the round-operation UI refreshes.
    /// </summary>
    public bool MovedInThisRound {
        get {
            return _movedInThisRound;
        }
        set {
            _movedInThisRound = value;
            _character.OnUpdateRoundOperate();
        }
    }

    private bool _normalAttackedInThisRound = false;//在此轮中是否已经普攻过
    public bool NormalAttackedInThisRound
    {
        get
        {
            return _normalAttackedInThisRound;
        }
        set
        {
            _normalAttackedInThisRound = value;
            _character.OnUpdateRoundOperate();
        }
    }

    /// <summary>
    /// Starts as true, so CanBackSkill stays false until something sets this to false.
    /// </summary>
    private bool _backSkilled = true;//在此轮中是否已经使用反击技
    public bool BackSkilled
    {
        get
        {
            return _backSkilled;
        }
        set
        {
            _backSkilled = value;
            if (_character!=null)
            {
                _character.UpdateBackAttackableFxDisplay();
            }
        }
    }

    /// <summary>
    /// Requires no stun, no stone and no counter skill used yet. Ancient and Monster1 types can
    /// never counter.
    /// </summary>
    public bool CanBackSkill
    {
        get
        {
            if (
                !Stun &&
                !Stone &&
                !BackSkilled &&
                _character != null &&
                _character.CharacterUtilData.CharacterType != CharacterType.Ancient &&
                _character.CharacterUtilData.CharacterType != CharacterType.Monster1
                )
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Adds the no-move buff and the moved-this-round flag to the stun and stone checks. Ancient
    /// and Monster1 never move.
    /// </summary>
    public bool CanMove
    {
        get
        {
            if (
                !Stun &&
                !Stone &&
                !MovedInThisRound &&
                !NotMove &&
                _character != null &&
                _character.CharacterUtilData.CharacterType != CharacterType.Ancient &&
                _character.CharacterUtilData.CharacterType != CharacterType.Monster1
                )
            {
                return true;
            }
            return false;
        }
    }

    public bool CanNormalAttack
    {
        get
        {
            if (
                !Stun &&
                !Stone &&
                !NormalAttackedInThisRound &&
                _character != null &&
                _character.CharacterUtilData.CharacterType != CharacterType.Ancient &&
                _character.CharacterUtilData.CharacterType != CharacterType.Monster1
                )
            {
                return true;
            }
            return false;
        }
    }


}
