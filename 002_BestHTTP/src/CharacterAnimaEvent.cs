/*
 * Receives animation event callbacks and forwards attack key frames and hit-end to the character
 * stored by OnSpawn. The skill-end and effect handlers do nothing further.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterAnimaEvent : MonoBehaviour
{
    private CharacterBase _character;

    /// <summary>
    /// Must run before any forwarding event fires, since those handlers dereference _character.
    /// </summary>
    public void OnSpawn(CharacterBase character)
    {
        _character = character;
    }

    //普通攻击中关键帧
    public void OnAttack(string str)
    {
        _character.CharacterSkillBase.OnAttack(str);
    }
    //技能结束动画帧
    public void OnSkillEnd()
    {
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
    }
    //接受技能动画开始
    public void OnHitEnd()
    {
        _character.OnHitEnd();
    }

    //卡牌特殊动作过程中关键帧
    public void OnEffect_1()
    {
    }

    public void OnEffect_2()
    {
    }

    public void OnEffect_3()
    {
    }
}
