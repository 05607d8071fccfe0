/*
 * Holds one player's battle HUD values (HP, cost parts, card counts) and announces their changes
 * through Messenger broadcasts that carry PlayerId. Each property setter compares the new value
 * with its backing field and broadcasts only when they differ, then stores the value either way.
 * The cost setters for CurCost and BattleFieldAddCost also send a separate cost-info message, and
 * CurCost also redraws skill displays on scene characters through BattleManager. HP changes are
 * stored without any broadcast.
 */
using NorlaLix;
using UnityEngine;

public class BattleUIData
{
    public uint PlayerId;        //玩家ID
    public string PlayerName;    //玩家姓名
    /// <summary>
    /// Public backing fields such as this one, _maxCost and the three counts can be written
    /// directly, which bypasses the setters and so sends no broadcast.
    /// </summary>
    public uint _curHp;           //当前HP
    /// <summary>
    /// Private, so within this class it changes only through CurCost and its broadcast path.
    /// </summary>
    uint _curCost;          //当前Cost
    uint _battleFieldAddCost;//场地增加的COST
    uint _skillAddCost;     //技能增加的COST
    public uint _maxCost;         //COST最大值
    public int _remindCardCount;  //剩余牌的数量
    public int _muChangCount;     //墓场牌的数量
    public int _handCardCount;    //手牌的数量

    /// <summary>
    /// Only the player id is set; every other value starts at zero or null until a setter runs, and
    /// each broadcast carries this id so listeners can tell players apart.
    /// </summary>
    public BattleUIData(uint playerId)
    {
        PlayerId = playerId;
    }

    public uint CurHp
    {
        get
        {
            return _curHp;
        }
        set
        {
            // Unlike the other setters, a changed HP raises no message here.
            if (_curHp != value)
            {
                _curHp = value;
            }
            _curHp = value;
        }
    }

    public uint CurCost
    {
        get
        {
            return _curCost;
        }
        set
        {
            if (_curCost != value)
            {
                _curCost = value;
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.CurCost, PlayerId);
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), PlayerId);
                // After a cost change, each non-null character with TakeSkillData gets its
                // take-skill display redrawn; the whole loop is skipped when the character control
                // or its list is null.
                if (BattleManager.Instance.SceneCharacterControl != null && BattleManager.Instance.SceneCharacterControl.AllCharacters != null)
                {
                    foreach (CharacterBase c in BattleManager.Instance.SceneCharacterControl.AllCharacters)
                    {
                        if (c != null && c.CharacterSkillBase != null && c.CharacterSkillBase.TakeSkillData != null)
                        {
                            c.CharacterUIBase.UpdateTakeSkillDisplay();
                        }
                    }
                }
            }
            _curCost = value;
        }
    }
    public uint BattleFieldAddCost
    {
        get
        {
            return _battleFieldAddCost;
        }
        set
        {
            if (_battleFieldAddCost != value)
            {
                _battleFieldAddCost = value;
                // Field cost sends both messages that CurCost sends, but it does not touch
                // character displays.
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.BattleFieldAddCost, PlayerId);
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), PlayerId);
            }
            _battleFieldAddCost = value;
        }
    }
    public uint SkillAddCost
    {
        get
        {
            return _skillAddCost;
        }
        set
        {
            if (_skillAddCost != value)
            {
                _skillAddCost = value;
                // Only the general info message is sent, with no cost-info message, unlike CurCost
                // and BattleFieldAddCost.
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.SkillAddCost, PlayerId);
            }
            _skillAddCost = value;
        }
    }
    public uint MaxCost
    {
        get
        {
            return _maxCost;
        }
        set
        {
            if (_maxCost != value)
            {
                _maxCost = value;
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.MaxCost, PlayerId);
            }
            _maxCost = value;
        }
    }
    public int RemindCardCount
    {
        get
        {
            return _remindCardCount;
        }
        set
        {
            if (_remindCardCount != value)
            {
                _remindCardCount = value;
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.RemindCardCount, PlayerId);
            }
            _remindCardCount = value;
        }
    }
    public int MuChangCount
    {
        get
        {
            return _muChangCount;
        }
        set
        {
            if (_muChangCount != value)
            {
                _muChangCount = value;
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.MuChangCount, PlayerId);
            }
            _muChangCount = value;
        }
    }
    public int HandCardCount
    {
        get
        {
            return _handCardCount;
        }
        set
        {
            if (_handCardCount != value)
            {
                _handCardCount = value;
                // The info type sent is HandCardCound, spelled as the enum declares it.
                Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), BattleInfoType.HandCardCound, PlayerId);
            }
            _handCardCount = value;
        }
    }
}
