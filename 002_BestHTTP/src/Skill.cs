/*
 * Plain MonoBehaviour that holds one skill's settings as public inspector fields: a value, a
 * Define.SkillType, cooldown, animation name, wait time and distance; it has no behaviour of its
 * own.
 */
using UnityEngine;
using NorlaLix;

public class Skill : MonoBehaviour
{
    public float value = 0;                                                 //技能数值(一般数值)
    public Define.SkillType type;                                           //技能类型
    public float cd;                                                        //技能cd
    public string skillAniName;                                             //技能动作名称
    public float waitTime = 0;                                              //技能等待时间
    public float distance = 0;                                              //技能距离
}
