/*
 * Base set of per-character behaviour hooks: Init stores the character in _character for
 * subclasses, and every other virtual here is empty, so only overrides such as
 * CharacterDefineAncient give them effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterDefine
{

	protected CharacterBase _character;

    public CharacterDefine()
    {
    }

    virtual public void Init(CharacterBase character)
    {
        _character = character;
    }

    virtual public void OnChangeGridState(GridStateType stateType)
    {

    }

    /// <summary>
    /// 放置在没有上古的棋盘里
    /// </summary>
    virtual public void OnAssignCharacterNoAncient()
    {

    }

    /// <summary>
    /// 拿到没有上古的棋盘
    /// </summary>
    virtual public void OnPopCharacterNoAncient()
    {

    }

    virtual public void OnCharacterUnSpawn()
    {

    }

    /// <summary>
    /// heart显示的时候，隐藏自己
    /// </summary>
    virtual public void OnLose()
    {

    }

    virtual public void ShowBodyDisplay(bool active)
    {

    }

}
