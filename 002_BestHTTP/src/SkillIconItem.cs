/*
 * Battle UI icon for a character's take skill, shown only when the local player selects their own
 * character. Init must run first: it stores the character and owning panel and starts hidden.
 * OnSelectCharacter(true) later pops the icon in and refreshes it. UpdateDisplay sets the sprite,
 * tints the icon gray or white by usability, and shows the energy cost. Invoke_Skill checks
 * ownership, cooldown and cost, then hands the skill to the battle's SkillOperateControl. Its
 * callback, OnSkillSelectObj, resolves the chosen target to a grid index and sends the attack
 * request through ProxyBattle.
 */
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class SkillIconItem : MonoBehaviour, IPoolObject {
    public BoxCollider BoxCollider;

    public GameObject Root;

    public Image SkillIcon;

    /// <summary>
    /// Objects tinted together: white when the skill can be used now, gray otherwise.
    /// </summary>
    public GameObject[] CanGrays;

    /// <summary>
    /// Set by Init. Almost every method below dereferences it, so none of them should run before
    /// Init.
    /// </summary>
    private CharacterBase _character = null;

    /// <summary>
    /// Owning panel. UpdateDisplay asks it to recolour its skill notification image after each
    /// refresh.
    /// </summary>
    private CharacterUIPropertyItem _manager = null;

    public TMPro.TextMeshProUGUI TakeSkillCd;
    public GameObject EnergeCostRoot;
    public TMPro.TextMeshProUGUI EnergeCostTxt;

    #region IPoolObject 接口定义

    public string name { get; set; }

    public POOLOBJ_TYPE PoolType { get; set; }

    public void OnSpawn() { }

    public void OnUnSpawn() { }

    public void OnClear() { }

    /// <summary>
    /// Pool click handling does nothing here and reports false.
    /// </summary>
    public bool OnClick(bool reallyClick = true,uint playerId = 0) {
        return false;
    }

    public void OnTouch(uint playerId) {}

    public void OnClick(uint playerId) {}

    public void OnHold(uint playerId) {}

    #endregion

    private void OnTriggerEnter(Collider other) {

    }
    /// <summary>
    /// Ends by calling OnSelectCharacter(false), so a freshly initialised icon is hidden and its
    /// collider is disabled until a later selection shows it.
    /// </summary>
    public void Init(CharacterBase character, CharacterUIPropertyItem manager)
    {
        _character = character;

        _manager = manager;

        OnSelectCharacter(false);
    }

    /// <summary>
    /// Refreshes only while a battle is entered, the character has a take skill and Root is active.
    /// OnSelectCharacter activates Root before calling this, so that ordering is what lets the
    /// first refresh happen.
    /// </summary>
    public void UpdateDisplay()
    {
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }

        if (_character.CharacterSkillBase.TakeSkillData == null)
        {
            return;
        }

        if (!Root.activeSelf) {
            return;
        }

        // The sprite is looked up in the Atlas_CharacterUICtrl atlas by the skill data's icon
        // path, then SetNativeSize resizes the image to that sprite's own pixel size.
        SkillIcon.sprite = UIPathDefines.GetSpriteByPath("Atlas_CharacterUICtrl", _character.CharacterSkillBase.TakeSkillData.icon);

        SkillIcon.SetNativeSize();

        _updateTakeSkillColor();

        _updateTakeSkillCDDisplay();

        _updateEnergeCostDisplay();
        _manager._updateSkillNotifyImgColor();
    }
    private void _updateTakeSkillColor()
    {
        // White only if all five hold: it is this character's player's round, no cost limit blocks
        // the skill, the cooldown is zero or less, and the character is neither Stone nor Silent.
        // For example, a cooldown of 1 turns the icon gray even on its own round.
        if (Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound == _character.CharacterUtilData.PlayerId && BattleUtil.GetUseSkillCostLimitType(_character, _character.CharacterSkillBase.TakeSkillData) == Define.UseSkillCostType.None && _character.CharacterUtilData.TakeSkillCd <= 0 && !_character.CharacterUtilData.CharacterEffState.Stone && !_character.CharacterUtilData.CharacterEffState.Silent)
        {
            for (int i = 0; i < CanGrays.Length; i++)
            {
                ToolUtils.SetColor(CanGrays[i].gameObject, ToolUtils.UIWhiteColor);
            }
        }
        else
        {
            for (int i = 0; i < CanGrays.Length; i++)
            {
                ToolUtils.SetColor(CanGrays[i].gameObject, ToolUtils.UIGrayColor);
            }
        }
    }
    /// <summary>
    /// The cooldown text is hidden on every refresh and never shown.
    /// </summary>
    private void _updateTakeSkillCDDisplay()
    {
        TakeSkillCd.gameObject.SetActive(false);
    }


    private void _updateEnergeCostDisplay()
    {
        // The limit collection is keyed by cost type. The energy badge appears only when it has a
        // CostEnerge key, and the number shown is that skill's CostEnerge parameter.
        var limit = BattleUtil.UseSkillCostLimit(_character, _character.CharacterSkillBase.TakeSkillData);

        if (!limit.ContainsKey(Define.UseSkillCostType.CostEnerge))
        {
            EnergeCostRoot.gameObject.SetActive(false);
        }
        else
        {
            EnergeCostRoot.gameObject.SetActive(true);
            EnergeCostTxt.text = BattleUtil.CostParam(_character.CharacterSkillBase.TakeSkillData, Define.UseSkillCostType.CostEnerge).ToString();
        }
    }

    public void OnUseTakeSkill()
    {
        UpdateDisplay();
    }
    /// <summary>
    /// 显示战斗场景角色UI
    /// </summary>
    /// <param name="selectSelf">选择角色是否是自己的角色</param>
    public void OnSelectCharacter(bool selectSelf)
    {
        // Three cases hide the icon and disable its collider so it cannot be clicked: the
        // selection is not the player's own, the character belongs to another player (checked only
        // when both are known), or there is no take skill.
        if (!selectSelf)
        {
            Root.gameObject.SetActive(false);

            BoxCollider.enabled = false;

            return;
        }

        if (_character != null &&
            Singleton<ProxyRoom>.Instance.GetMyPlayerData() != null &&
            _character.CharacterUtilData.PlayerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            Root.gameObject.SetActive(false);

            BoxCollider.enabled = false;

            return;
        }

        if (_character.CharacterSkillBase.TakeSkillData == null)
        {
            Root.gameObject.SetActive(false);

            BoxCollider.enabled = false;

            return;
        }


        // Acts only when Root goes from hidden to shown, so reselecting while visible does not
        // replay the pop-in. DOKill stops any running tween before the scale resets to zero and
        // eases up to full size over 0.18 seconds with an OutBack overshoot.
        if (_character.CharacterSkillBase.TakeSkillData != null && !Root.gameObject.activeSelf)
        {
            Root.gameObject.SetActive(true);

            Root.transform.DOKill();

            Root.transform.localScale = Vector3.zero;

            Root.transform.DOScale(Vector3.one, 0.18f).SetEase(Ease.OutBack);

            BoxCollider.enabled = true;

            UpdateDisplay();
        }
    }

    /// <summary>
    /// The checks run in order: ownership, skill presence, the BattleUtil usability test, cooldown,
    /// then cost. A cooldown or cost failure shows the same tooltip and plays the refusal voice,
    /// and only the cooldown case also logs an error. UseSkill gets the card id, skill id and level
    /// id as an int, with OnSkillSelectObj as the callback.
    /// </summary>
    public void Invoke_Skill()
    {
        if (_character.CharacterUtilData.PlayerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            return;
        }

        if (_character.CharacterSkillBase.TakeSkillData == null)
        {
            return;
        }

        if (!BattleUtil.CanUseTakeSkillByCharacter(_character))
        {
            return;
        }

        if (_character.CharacterUtilData.TakeSkillCd > 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2,TextUtil.NoSkill);

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_no_commond", 1, 1);

            RENMERIODebuger.LogError("技能处于冷却状态");

            return;
        }

        Define.UseSkillCostType result = BattleUtil.GetUseSkillCostLimitType(_character, _character.CharacterSkillBase.TakeSkillData);

        if (result != Define.UseSkillCostType.None)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoSkill);

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_no_commond", 1, 1);

            return;
        }

        Singleton<BattleManager>.Instance.BattleMode.SkillOperateControl.UseSkill(_character.CharacterUtilData.CardId, _character.CharacterSkillBase.TakeSkillData.id, (int)_character.CharacterUtilData.LevelId, OnSkillSelectObj);
    }

    /// <summary>
    /// On success it restores the scene colour, resets the battlefield and closes the looping
    /// tooltip. The target defaults to the caster's own cell, then is replaced by a chosen
    /// character's cell or a chosen grid's index. Any other object leaves the caster's cell as the
    /// target.
    /// </summary>
    void OnSkillSelectObj(bool success, IPoolObject obj)
    {
        if (!success)
        {
            return;
        }

        BattleUtil.ChangeSceneColorOver();
        Singleton<BattleManager>.Instance.SceneOperateControl.ResetBattleField();

        TooltipUI.Instance.CloseLoopTooltip();

        Vector2Int targetIndex = _character.CharacterMoveBase.CurIndex;

        CharacterBase character = obj as CharacterBase;

        if (character != null)
        {
            targetIndex = character.CharacterMoveBase.CurIndex;
        }
        else
        {
            SceneGrid grid = obj as SceneGrid;

            if (grid != null) {
                targetIndex = grid.GridIndex;
            }          
        }

        // Sends the caster cell, target cell, hero index and skill id, with the last two cast to
        // uint for the request.
        Singleton<ProxyBattle>.Instance.MSG_ACTION_ATTACK_REQ(_character.CharacterMoveBase.CurIndex, targetIndex, (uint)_character.CharacterUtilData.HeroIndex, (uint)_character.CharacterSkillBase.TakeSkillData.id);
    }

    /// <summary>
    /// At round start, refreshes the icon only when the character has a take skill, so the tint and
    /// cost follow the new round's cooldown and turn owner.
    /// </summary>
    public void OnRoundStart(uint playerId)
    {
        if (_character.CharacterSkillBase.TakeSkillData==null)
        {
            return;
        }
        UpdateDisplay();
    }
}
