/*
 * Turns an effect-result message into a buff and attaches it. CreateBuff picks the class from the
 * type at ext_list[0], runs OnCreate and converts the message's column and row into a local grid
 * index. It then routes the buff by target kind: a unit on that grid, the grid itself, or a hand
 * card reached through a UI broadcast. RemoveBuff finds the same target kinds and removes the buff
 * ids listed in the message.
 */
using UnityEngine;
using MSG;

public class BuffFactory
{
    /// <summary>
    /// skillId defaults to 0, which keeps the buff visual enabled in BuffBase.OnAdd.
    /// </summary>
    public static void CreateBuff(msg_EffectResultData msg, uint skillId = 0)
    {
        BUFF_EFFECT_TYPE buffType = (BUFF_EFFECT_TYPE)msg.ext_list[0];
        BuffBase buff = null;
        // A type without a case leaves buff null, so only an error is logged.
        switch (buffType)
        {
            case BUFF_EFFECT_TYPE.BET_Add_Attack:
                buff = new BuffAddAttack();
                break;
            case BUFF_EFFECT_TYPE.BET_Add_HpMax:
                buff = new BuffAddHealth();
                break;
            case BUFF_EFFECT_TYPE.BET_Not_All:
                buff = new BuffStun();
                break;
            case BUFF_EFFECT_TYPE.BET_Shield:
                buff = new BuffDivineShield();
                break;
            case BUFF_EFFECT_TYPE.BET_Not_Move:
                buff = new BuffNotMove();
                break;
            case BUFF_EFFECT_TYPE.BET_Silence:
                buff = new BuffSilent();
                break;
            case BUFF_EFFECT_TYPE.BET_Sneer:
                buff = new BuffTaunt();
                break;
            case BUFF_EFFECT_TYPE.BET_Aureole:
                buff = new BuffHalo();
                break;
            case BUFF_EFFECT_TYPE.BET_AttackTo:
                buff = new BuffAttackTo();
                break;
            case BUFF_EFFECT_TYPE.BET_HpToValue:
                buff = new BuffHpTo();
                break;
            case BUFF_EFFECT_TYPE.BET_TrunCallPoint:
                buff = new BuffSummonPoint();
                break;
            case BUFF_EFFECT_TYPE.BET_GetSkill:
                buff = new BuffGetSkill();
                break;

            case BUFF_EFFECT_TYPE.BET_First_Attack:
                buff = new BuffFirstAttack();
                break;

            case BUFF_EFFECT_TYPE.BET_First_BackAtk:
                buff = new BuffFirstBackAttack();
                break;
            case BUFF_EFFECT_TYPE.BET_AddAtkDistance:
                buff = new BuffAddAtkDistance();
                break;
            case BUFF_EFFECT_TYPE.BET_Move_Distance:
                buff = new BuffAddMoveDistance();
                break;
            case BUFF_EFFECT_TYPE.BET_ControlHero:
                buff = new BuffControlHero();
                break;
            case BUFF_EFFECT_TYPE.BET_NeverHeals:
                buff = new BuffNeverHeals();
                break;
            case BUFF_EFFECT_TYPE.BET_ExhaustedWar:
                buff = new BuffTired();
                break;
            case BUFF_EFFECT_TYPE.BET_RateRelief:
                buff = new BuffRateRelief();
                break;
            case BUFF_EFFECT_TYPE.BET_AddEffectPer:
                buff = new BuffMagicDouble();
                break;
            case BUFF_EFFECT_TYPE.BET_Petrification:
                buff = new BuffStone();
                break;
            case BUFF_EFFECT_TYPE.BET_Deathtouch:
                buff = new BuffDeathTouch();
                break;
            case BUFF_EFFECT_TYPE.BET_TrunFalse:
                buff = new BuffTrunFalse();
                break;
            case BUFF_EFFECT_TYPE.BET_Detached:
                buff = new BuffDetached();
                break;
            case BUFF_EFFECT_TYPE.BET_DoubleHurt:
                buff = new BuffDoubleHurt();
                break;
            case BUFF_EFFECT_TYPE.BET_Cure2Hurt:
                buff = new BuffCure2Hurt();
                break;
        }
        if (buff != null)
        {
            // OnCreate runs before the target is checked, so subclasses read ext_list even when
            // the message has no target and the buff is then dropped.
            buff.OnCreate(buffType, msg, skillId);
            Vector2Int index = new Vector2Int(0, 0);
            SceneGrid sceneGrid = null;
            // Without a position, sceneGrid stays null and index stays (0, 0). Column goes first
            // in the vector, row second.
            if (msg.target != null && msg.target.pos != null)
            {
                index = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.target.pos.column, (int)msg.target.pos.row));
                sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(index);
            }
            if (msg.target == null)
            {
                return;
            }
            // Kind 3 gives the buff to the grid's default character, or else to its ancient; with
            // neither, nothing is attached. msg.e_value is the id the buff is stored under, so an
            // existing buff with that id is replaced.
            if (msg.target.t_type == 3) //多节点
            {
                if (sceneGrid.GetDefaultCharacter(false) != null)
                {
                    sceneGrid.GetDefaultCharacter(false).BuffCtrl.AddBuff((int)msg.e_value, buff);
                }
                else if (sceneGrid.GetAncient() != null)
                {
                    sceneGrid.GetAncient().BuffCtrl.AddBuff((int)msg.e_value, buff);
                }
            }
            else if (msg.target.t_type == 2) //场景
            {
                // Kind 2 attaches the buff to the grid's own control.
                sceneGrid.BuffCtrl.AddBuff((int)msg.e_value, buff);
            }
            else if (msg.target.t_type == 1)  //手牌
            {
                // Kind 1 finds a hand card by the message's player id and t_idx and broadcasts the
                // card, id and buff instead of adding the buff here. A missing card or any other
                // kind attaches nothing.
                BattleCard battleCard = Singleton<ProxyRoom>.Instance.GetBattleCard((uint)msg.player_id, msg.target.t_idx);
                if (battleCard != null)
                {
                    Messenger.Broadcast<BattleCard, int, BuffBase>(MSG_UI.BATTLE_CARD_ADD_BUFF.ToString(), battleCard, (int)msg.e_value, buff);
                }
            }
        }
        else
        {
            RENMERIODebuger.LogError("buff对象为 null");
        }
    }

    /// <summary>
    /// ext_list is read as pairs, and only even positions are taken as buff ids. Example: ext_list
    /// (101, 5, 102, 7) removes ids 101 and 102; BuffControl.RemoveBuff ignores ids the target
    /// lacks.
    /// </summary>
    public static void RemoveBuff(msg_EffectResultData msg)
    {
        Vector2Int index = new Vector2Int(0, 0);
        SceneGrid sceneGrid = null;
        if (msg.target != null && msg.target.pos != null)
        {
            index = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.target.pos.column, (int)msg.target.pos.row));
            sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(index);
        }
        // Uses the same target choice as CreateBuff: the default character first, then the
        // ancient.
        if (msg.target.t_type == 3) //多节点
        {
            if (sceneGrid.GetDefaultCharacter(false) != null)
            {
                for (int i = 0; i < msg.ext_list.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        sceneGrid.GetDefaultCharacter(false).BuffCtrl.RemoveBuff((int)msg.ext_list[i]);
                    }
                }
            }
            else if (sceneGrid.GetAncient() != null)
            {
                for (int i = 0; i < msg.ext_list.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        sceneGrid.GetAncient().BuffCtrl.RemoveBuff((int)msg.ext_list[i]);
                    }
                }
            }
        }
        else if (msg.target.t_type == 2) //场景
        {
            for (int i = 0; i < msg.ext_list.Count; i++)
            {
                if (i % 2 == 0)
                {
                    sceneGrid.BuffCtrl.RemoveBuff((int)msg.ext_list[i]);
                }
            }
        }
        else if (msg.target.t_type == 1)  //手牌
        {
            // Sends one broadcast per id, looking up the card again for each.
            for (int i = 0; i < msg.ext_list.Count; i++)
            {
                if (i % 2 == 0)
                {
                    BattleCard battleCard = Singleton<ProxyRoom>.Instance.GetBattleCard((uint)msg.player_id, msg.target.t_idx);
                    if (battleCard != null)
                    {
                        Messenger.Broadcast<BattleCard, int>(MSG_UI.BATTLE_CARD_REMOVE_BUFF.ToString(), battleCard, (int)msg.ext_list[i]);
                    }
                }
            }
        }
    }
}
