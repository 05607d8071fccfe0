using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//卡牌死亡状态
    /// <summary>
    /// 死亡状态
    /// </summary>
    public class BattleCardDieState : BattleCardStateBase
    {
        public BattleCardDieState()
        {

        }
        /// <summary>
        /// 状态类型
        /// </summary>
        public override BattleCardStateType StateType
        {
            get { return BattleCardStateType.Die; }
        }
        /// <summary>
        /// 进入状态的回调
        /// </summary>
        /// <param name="t"></param>
        public override void OnEnter(BattleCardItem t)
        {
            base.OnEnter(t);
        }
        /// <summary>
        /// 退出状态的回调
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
        }
    }
