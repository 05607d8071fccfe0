/*
 * Attaches a character's overhead UI to that character and forwards battle events to its two child
 * widgets: the property item and the can-operate item. Init must run first, because it stores the
 * character, fills both widgets and reparents this object under the character. After that, the
 * movement, round, property and skill callbacks update the widgets. The layer of child objects is
 * also switched when the local player selects or deselects the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterUIBase : MonoBehaviour
{
    public Canvas Canvas;
    CharacterBase _character;
    public GameObject _characterUIPropertyItemRoot;
    public CharacterUIPropertyItem _characterUIPropertyItem;
    public CharacterUICanOperateItem _characterUICanOperateItem;

    bool _select;
    public List<Transform> FixedLayers;

    /// <summary>
    /// The property root stays visible only for Hero characters. The can-operate item is shown for
    /// every type.
    /// </summary>
    public void Init(CharacterBase character)
    {
        _character = character;

        
        GuideScript();

        _characterUIPropertyItem.SetData(_character);
        _characterUIPropertyItem.gameObject.SetActive(true);

        _characterUICanOperateItem.SetData(_character);
        _characterUICanOperateItem.gameObject.SetActive(true);

        // Reparenting makes the UI follow the character. The scale is then reset so the UI does
        // not inherit an odd scale.
        transform.SetParent(_character.transform);
        transform.localScale = new Vector3(1, 1, 1);

        UpdateHeight();

        if (character.CharacterUtilData.CharacterType != CharacterType.Hero)
        {
            _characterUIPropertyItemRoot.gameObject.SetActive(false);
        }
        else
        {
            _characterUIPropertyItemRoot.gameObject.SetActive(true);
        }

        UpdateTakeSkillDisplay();
    }

    /// <summary>
    /// Touches by other players are ignored. For the local player, touching this character selects
    /// it, and touching any other character deselects it.
    /// </summary>
    public void OnTouch(uint playerId, CharacterBase character)
    {
        if (playerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            return;
        }
        if (character == _character)
        {
            UpdateLayer(true);
        }
        else
        {
            UpdateLayer(false);
        }
    }

    /// <summary>
    /// Work happens only on a state change, tracked in _select. Selecting moves every child,
    /// including inactive ones, to layer 12. Deselecting moves them back to layer 9. Transforms
    /// listed in FixedLayers keep their layer.
    /// </summary>
    public void UpdateLayer(bool curSelectState)
    {
        if (curSelectState)
        {
            if (!_select)
            {
                Transform[] tf = GetComponentsInChildren<Transform>(true);
                if (tf != null)
                {
                    for (int i = 0; i < tf.Length; i++)
                    {
                        if (!FixedLayers.Contains(tf[i]))
                        {
                            tf[i].gameObject.layer = 12;
                        }
                    }
                }
            }
        }
        else
        {
            if (_select)
            {
                Transform[] tf = GetComponentsInChildren<Transform>(true);
                if (tf != null)
                {
                    for (int i = 0; i < tf.Length; i++)
                    {
                        if (!FixedLayers.Contains(tf[i]))
                        {
                            tf[i].gameObject.layer = 9;
                        }
                    }
                }
            }
        }
        _select = curSelectState;

    }

    private void LateUpdate()
    {
    }

     private void UpdateHeight()
     {
     }

    public void OnCharacterStartMove()
    {
        _characterUICanOperateItem.UpdateUI();
        _characterUIPropertyItem.OnCharacterStartMove();
    }

    /// <summary>
    /// After a move the character is deselected, so its layers are restored.
    /// </summary>
    public void OnCharacterMoveEnd()
    {
        UpdateHeight();
        UpdateLayer(false);
        _characterUICanOperateItem.UpdateUI();
        _characterUIPropertyItem.OnCharacterMoveEnd();

    }

    public void OnTeXieStart()
    {
        _characterUIPropertyItem.OnTeXieStart();
    }

    public void OnTeXieEnd()
    {
        _characterUIPropertyItem.OnTeXieEnd();
    }

    public void OnCharacterPropertyUpdate(CharacterPropertyUpdateType type)
    {
        _characterUIPropertyItem.OnCharacterPropertyUpdate(type);
    }
   
    public void OnUpdateRoundOperate()
    {
        _characterUICanOperateItem.UpdateUI();
        _characterUIPropertyItem.OnUpdateRoundOperate();
    }

    public void OnUseTakeSkill(int skillId)
    {
        _characterUIPropertyItem.SkillIconItem.OnUseTakeSkill();
    }

    public void UpdateTakeSkillDisplay()
    {
        _characterUIPropertyItem.SkillIconItem.UpdateDisplay();
    }

    public void OnSelectCharacter(bool selectSelf)
    {
        _characterUIPropertyItem.SkillIconItem.OnSelectCharacter(selectSelf);
    }

    public void OnRoundStart(uint playerId)
    {
        _characterUIPropertyItem.SkillIconItem.OnRoundStart(playerId);
    }

    /// <summary>
    /// Needs both a character and card data. It tags the child guide flag with the card id and
    /// re-runs its enable logic so the guide picks up the new id.
    /// </summary>
    private void GuideScript()
    {
        if (_character == null)
        {
            return;
        }
        if (_character.CardData == null)
        {
            return;
        }
        GuideFlag guideFlag = GetComponentInChildren<GuideFlag>(true);
        if (guideFlag != null)
        {
            guideFlag.GuideExternId = (int)_character.CardData.id;
            guideFlag.OnEnable();
        }

    }

}
