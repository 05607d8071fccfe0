/*
 * Holds per-character battle data: identity, spawn info, health, attack, skill cooldown, sync
 * flags and body measurements, plus the effect-state object. The CurHealth and MaxHelth setters
 * broadcast CHARACTER_HEALTH_CHANGED with card id, current and max health. SetDynamicsData fills
 * max health and attack from level data and measures the model's BoxCollider. That gives size,
 * head position, effect scale and a Point transform for attaching effects.
 */
using MSG;
using UnityEngine;

[System.Serializable]
public class CharacterUtilData
{
    public CharacterType CharacterType;
    public Vector2Int SpawnIndex;
    public int CardId;
    public int CardIndex;
    public uint LevelId;
    public int HeroIndex = -1;

    public uint PlayerId;
    public uint GroupId;


    public int ModelId;

    /// <summary>
    /// Last health written through CurHealth, used so the broadcast fires only when the value
    /// changes.
    /// </summary>
    int _oldHealth;
    int _maxHealth;
    int _curHealth;
    public int AddAtkDis;
    public int AddMoveDis;
    public int InitMaxHealth;

    int _curAttack;
    int _takeSkillCd;

    public int InitMaxAttack;

    public float Height;
    public float Width;
    public float FxScale;
    public Vector3 HeadPos;

    public bool SyncMoved;
    public bool SyncAttacked;
    public bool SyncCounterAttacked;
    public int SyncTakeSkillCd;
    public bool FirstStandAnim;//第一次是否播放了站立动画
    BoxCollider _animBoxCollider;

    public CharacterEffState CharacterEffState;

    public int CurHealth
    {
        get
        {
            return _curHealth;
        }
        // Example: 50 then 50 broadcasts at most once. 50 then 40 broadcasts the new 40.
        set
        {
            _curHealth = value;

            if (_oldHealth != _curHealth)
            {
                Messenger.Broadcast<int, int, int>(MSG_BATTLE.CHARACTER_HEALTH_CHANGED.ToString(), CardId, CurHealth, MaxHelth);
            }

            _oldHealth = value;
        }
    }
    public int MaxHelth
    {
        get
        {
            return _maxHealth;
        }
        // Broadcasts whenever the new maximum differs from InitMaxHealth, not from the previous
        // maximum.
        set
        {
            _maxHealth = value;

            if (InitMaxHealth != _maxHealth)
            {
                Messenger.Broadcast<int, int, int>(MSG_BATTLE.CHARACTER_HEALTH_CHANGED.ToString(), CardId, CurHealth, MaxHelth);
            }

            _maxHealth = value;
        }
    }
    public int CurAttack
    {
        get
        {
            return _curAttack;
        }
        // Negative values clamp to zero. Example: -5 is stored as 0.
        set
        {
            _curAttack = value;
            if (_curAttack < 0)
            {
                _curAttack = 0;
            }

        }
    }
    public int TakeSkillCd
    {
        get
        {
            return _takeSkillCd;
        }
        set
        {
            _takeSkillCd = value;
        }
    }

    public BoxCollider AnimBoxCollider
    {
        get
        {
            return _animBoxCollider;
        }
        set
        {
            _animBoxCollider = value;
        }
    }

    /// <summary>
    /// Ancient characters never count as dead, whatever their health.
    /// </summary>
    public bool IsDie()
    {
        if (CharacterType == CharacterType.Ancient)
        {
            return false;
        }
        if (CurHealth <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zero results from the level data leave fields untouched, and max health is applied only to
    /// Heroes. An existing nonzero attack or health is kept, so only unset values are seeded.
    /// InitMaxHealth is captured once, on the first call where it is still zero.
    /// </summary>
    public void SetDynamicsData(CharacterBase character)
    {
        Vector2Int temp1 = BattleUtil.GetMaxHpAndMaxAttack((int)character.CharacterUtilData.LevelId, character.HeroAttributeData);

        if (temp1.x != 0 && character.CharacterUtilData.CharacterType == CharacterType.Hero)
        {
            MaxHelth = temp1.x;
        }

        if (temp1.y != 0)
        {
            if (CurAttack == 0)
            {
                CurAttack = temp1.y;
            }
            InitMaxAttack = temp1.y;
        }
        if (CurHealth == 0)
        {
            CurHealth = MaxHelth;
        }
        if (InitMaxHealth == 0)
        {
            InitMaxHealth = MaxHelth;
        }



        _animBoxCollider = character.Animator.GetComponent<BoxCollider>();
        if (_animBoxCollider != null)
        {
            // Size is relative to the default box, scaled by the root's x scale. Example: a
            // collider height of twice the default at root scale 1 gives Height 2.
            Height = _animBoxCollider.size.y / BattleUtil.CharacterBoxDefaultSize.y * character.RootTrans.transform.localScale.x;
            Width = _animBoxCollider.size.x / BattleUtil.CharacterBoxDefaultSize.x * character.RootTrans.transform.localScale.x;

            // Top of the collider: half its height plus its center offset.
            HeadPos = new Vector3(0, _animBoxCollider.size.y / 2 + _animBoxCollider.center.y, 0);
        }
        else
        {
            Height = 1f;
            Width = 1f;
            HeadPos = new Vector3(0, 1f, 0);
        }


        // Heights below 1.1 use scale 1. Taller models get 0.91 × height, so Height 2 gives
        // FxScale 1.82.
        if (Height < 1)
        {
            FxScale = 1;
        }
        else if (Height < 1.1f)
        {
            FxScale = 1;
        }
        else
        {
            FxScale = Height * 0.91f;
        }

        // The Point transform is created once under the animator. It sits at the collider center,
        // or at the origin when there is no collider.
        if (character.PointTrans == null)
        {
            character.PointTrans = new GameObject("Point").GetComponent<Transform>();
            character.PointTrans.transform.parent = character.Animator.transform;

            if (_animBoxCollider == null)
            {
                RENMERIODebuger.LogWarning("注意 : " + character.name+"没有身高碰撞盒!");
                character.PointTrans.transform.localPosition = Vector3.zero;
            }
            else
            {
                character.PointTrans.transform.localPosition = new Vector3(_animBoxCollider.center.x, _animBoxCollider.center.y, _animBoxCollider.center.z);

            }
        }
    }
}
