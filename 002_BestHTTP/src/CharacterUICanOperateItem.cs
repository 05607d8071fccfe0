/*
 * Holds the attack and move indicator objects shown above a character. SetData stores the
 * character, hides both indicators, records their local positions (move first, then attack) while
 * _getPos is false, and then calls UpdateUI.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CharacterUICanOperateItem:MonoBehaviour
{
    //攻击
    public GameObject CanAttack;
    //移动
    public GameObject CanMove;

    private CharacterBase _character;

    private List<Vector3> _posList = new List<Vector3>();
    private bool _getPos = false;

    private bool _canMove = false;
    private bool _canAttack = false;
    private bool _isMyRound = false;

    public void SetData(CharacterBase character)
    {
        _character = character;

        CanAttack.gameObject.SetActive(false);
        CanMove.gameObject.SetActive(false);
        // While _getPos is false, each SetData call clears and refills the list, so it holds two
        // positions.
        if (!_getPos)
        {
            _posList.Clear();
            _posList.Add(CanMove.transform.localPosition);
            _posList.Add(CanAttack.transform.localPosition);
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
    }
}
