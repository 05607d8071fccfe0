/*
 * Bundles a card, its index, skill, pooled object and a no-selection flag.
 */
using UnityEngine;

public class BattleCardTotalData
{
    public Card Card;
    public uint Index;
    public SkillConfig.skill Skill;
    public IPoolObject PoolObj;
    public bool noNeedChoose;//是否不需要选择
}
