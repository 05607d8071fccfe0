/*
 * Shows a target flag over each character that can be attacked and hides it again, driven by two
 * Messenger messages. AddListener subscribes to them and ReleaseListener removes them. Flags and
 * Characters are parallel lists: slot i of Characters holds the character marked by Flags[i], so
 * Characters needs at least as many entries as Flags.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 攻击标记界面, 可以攻击的角色上方显示攻击目标标记
/// </summary>
public class AttackFlagPanel : UISinglePanel
{
    public List<GameObject> Flags;

    public List<CharacterBase> Characters;

    public override void Init()
    {
        base.Init();
        // Every flag starts hidden, which marks every slot as free for Show.
        for (int i = 0; i < Flags.Count; i++)
        {
            Flags[i].SetActive(false);
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_CAN_BE_ATTACKED.ToString(), OnCanBeAttackd);
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_HIDE_CAN_BE_ATTACKED.ToString(), OnHideCanBeAttacked);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_CAN_BE_ATTACKED.ToString(), OnCanBeAttackd);
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_HIDE_CAN_BE_ATTACKED.ToString(), OnHideCanBeAttacked);
    }

    private void OnCanBeAttackd(CharacterBase character)
    {
        Show(character);
    }

    private void OnHideCanBeAttacked(CharacterBase character)
    {
        Hide(character); 
    }

    public void Show(CharacterBase character)
    {
        // Takes the first inactive flag; if all flags are already shown, the character gets no
        // flag.
        for (int i = 0; i < Flags.Count; i++)
        {
            if (!Flags[i].gameObject.activeSelf)
            {
                Flags[i].gameObject.SetActive(true);
                Vector3 localPos = BattleUtil.GetUILocalPosFromScene(character.transform.position);
                // Killing earlier tweens first stops an unfinished animation from overriding the
                // reset below; the flag then pops from scale 0 to 0.7 in 0.2 seconds.
                Flags[i].transform.DOKill();
                Flags[i].transform.localPosition = localPos;
                Flags[i].transform.localScale = Vector3.zero;
                Flags[i].transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.2f).SetEase(Ease.OutBack);
                Characters[i] = character;
                break;
            }
        }
    }

    public void Hide(CharacterBase character)
    {
        // Clears only the first slot holding this character; a character with no slot leaves
        // everything unchanged.
        for (int i = 0; i < Characters.Count; i++)
        {
            if (Characters[i] == character)
            {
                Flags[i].gameObject.SetActive(false);
                Characters[i] = null;
                break;
            }
        }
    }
}
