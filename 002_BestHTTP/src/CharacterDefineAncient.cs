/*
 * Keeps an ancient character's body objects, animator state and AncientDisplayBase in step with
 * board events. Init shows the body and gets or adds the display component once, initialising it
 * with the character's group id. The CanAssign grid state plays summon and turns the display on;
 * every other state plays standby and turns the display off only while the body is shown. On loss,
 * the body is shown and the display is told at once. One second later the character plays die, or
 * hides its body if it lacks that clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterDefineAncient : CharacterDefine
{
	AncientDisplayBase _ancientDisplay;

    /// <summary>
    /// Last value passed to ShowBodyDisplay; it is set inside the loop, so with no body objects it
    /// keeps its old value.
    /// </summary>
    private bool _bodyShow = true;

    public CharacterDefineAncient()
    {
    }

    public override void Init(CharacterBase character)
    {
        base.Init(character);

        ShowBodyDisplay(true);

        if (_ancientDisplay == null)
        {
            _ancientDisplay = _character.GetComponent<AncientDisplayBase>();

            if (_ancientDisplay == null)
            {
                _ancientDisplay = _character.gameObject.AddComponent<AncientDisplayBase>();
            }

            if (_ancientDisplay != null)
            {
                _ancientDisplay.Init(_character.CharacterUtilData.GroupId);
            }
        }
    }

    public override void OnChangeGridState(GridStateType stateType)
    {
        base.OnChangeGridState(stateType);

        if (stateType == GridStateType.CanAssign)
        {
            _character.Animator.Play("summon");

            if (_ancientDisplay != null)
            {
                _ancientDisplay.On();
            }
        }
        else
        {
            _character.Animator.Play("standby");
            if (_ancientDisplay != null)
            {
                if (_bodyShow)
                {
                    _ancientDisplay.Off(false);
                }
            }

        }
    }

    public override void OnAssignCharacterNoAncient()
    {
        base.OnAssignCharacterNoAncient();
        ShowBodyDisplay(false);

        if (_ancientDisplay != null)
        {
            _ancientDisplay.Off(true);
        }
    }

    public override void ShowBodyDisplay(bool active)
    {
        base.ShowBodyDisplay(active);

        for (int i = 0; i < _character.BodyObjs.Count; i++)
        {
            _character.BodyObjs[i].gameObject.SetActive(active);

            _bodyShow = active;
        }
    }

    public override void OnPopCharacterNoAncient()
    {
        base.OnPopCharacterNoAncient();
        ShowBodyDisplay(true);
    }


    public override void OnLose()
    {
        base.OnLose();
        ShowBodyDisplay(true);

        var timeId = TimerManager.Instance.Excute(1f, () =>
        {
            if (AnimatorHelper.HasClip(_character.Animator, "die"))
            {
                _character.Animator.Play("die");
            }
            else
            {
                ShowBodyDisplay(false);
            }
        });
        _ancientDisplay.OnLose();
    }
}
