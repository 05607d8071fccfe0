/*
 * Drives one character's floating stat panel: attack and health numbers, a health bar,
 * camp-specific art, a skill notice icon and a can-attack indicator with a flip animation. SetData
 * binds the character and picks sprites. UpdateUI then refreshes the numbers and calls the
 * indicator, skill-color and background updates. The indicator reads CharacterEffState: normal
 * attack during the character's own round, counter skill otherwise. When attack ability is lost,
 * the attack graphics rotate out and back through DOTween callbacks, and the graying is applied
 * midway. Movement and TeXie events hide and show the panel and refresh the indicator.
 */
using DG.Tweening;
using System.Collections.Generic;
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterUIPropertyItem : MonoBehaviour
{
    public GameObject ImageSelf;
    public GameObject ImageOppo;

    public SkillIconItem SkillIconItem;
    public TextMeshProUGUI AttackTxt;
    public TextMeshProUGUI HealthTxt;

    public Animator AttackAnim;
    public Animator HealthAnim;

    public GameObject oppo;
    public Image canattack;
    public Image blood = null;
    public Image ProfessionImage = null;

    private CharacterBase _character;
    public CharacterBase Character { get { return _character; } set { _character = value; } }

    public Image SkillNotifyImg = null;
    bool _canMove = false;
    bool _canAttack = false;
    bool _isMyRound = false;

    public GameObject CanAttackFlagObj = null;
    public GameObject CanAttackFlagFx = null;
    public GameObject CanAttackIconRoot = null;
    public GameObject CanAttackIcon = null;
    public List<Graphic> AttackObjs = null;

    /// <summary>
    /// Starts true while _canAttack starts false, so the first refresh that finds no attack
    /// possible still counts as a loss and plays the flip.
    /// </summary>
    bool _oldCanAttack = true;

    /// <summary>
    /// The camp comparison decides the side: own camp puts oppo at x = -20 with the own-side blood
    /// sprite, and other camps use x = 115 with the other sprite. Without card data, these sprites
    /// and the skill notice are left unchanged.
    /// </summary>
    public void SetData(CharacterBase character)
    {
        _character = character;

        SkillIconItem.Init(_character, this);
        if (_character.CardData != null) {
            ProfessionImage.sprite = UIResourceUtility.GetCardKindSpriteByKind(_character.CardData.kind);
            ProfessionImage.SetNativeSize();

            canattack.sprite = UIResourceUtility.GetCardKindSpriteByKind(_character.CardData.kind);

            if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id== _character.CharacterUtilData.GroupId)
            {
                oppo.transform.localPosition = new Vector3(-20, 0, 0);

                blood.sprite = UIPathDefines.GetSpriteByPath("Atlas_ChatacterUI", "battle_pic_34");
            }
            else
            {
                oppo.transform.localPosition = new Vector3(115, 0, 0);

                blood.sprite = UIPathDefines.GetSpriteByPath("Atlas_ChatacterUI", "battle_pic_35");
            }

            UpdateSkillNoticeIconDisplay();
        }
        UpdateUI(CharacterPropertyUpdateType.None);
    }

    /// <summary>
    /// The update type picks a color and a pulse: green for gains, red for losses, white for the
    /// To* types. None resets both texts to white without playing a pulse.
    /// </summary>
    public void UpdateUI(CharacterPropertyUpdateType type)
    {
        if (type == CharacterPropertyUpdateType.AddAttack)
        {
            AttackTxt.color = new Color(0, 1, 0, 1);
            AttackAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.ReduceAttack)
        {
            AttackTxt.color = new Color(1, 0, 0, 1);
            AttackAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.AddHealth)//加血
        {
            HealthTxt.color = new Color(0, 1, 0, 1);
            HealthAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.ReduceHealth)//扣血
        {
            HealthTxt.color = new Color(1, 0, 0, 1);
            HealthAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.ToAttack)
        {
            AttackTxt.color = new Color(1, 1, 1, 1);
            AttackAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.ToHealth)
        {
            HealthTxt.color = new Color(1, 1, 1, 1);
            HealthAnim.Play("Play");
        }
        else if (type == CharacterPropertyUpdateType.None)
        {
            AttackTxt.color = new Color(1, 1, 1, 1);
            HealthTxt.color = new Color(1, 1, 1, 1);
        }

        AttackTxt.text = _character.CharacterUtilData.CurAttack.ToString();
        HealthTxt.text =  _character.CharacterUtilData.CurHealth.ToString();

        // The fill tweens over 0.5s to current/max, and the 1f forces float division. Example: 30
        // of 120 gives 0.25. At zero or below, the bar keeps its last fill.
        if (_character.CharacterUtilData.CurHealth>0)
        blood.DOFillAmount(_character.CharacterUtilData.CurHealth * 1f / _character.CharacterUtilData.MaxHelth, 0.5f);

        UpdateCanAttackFlagDisplay();

        _updateSkillNotifyImgColor();

        UpdateBacDisplay();
    }



    /// <summary>
    /// The first skill of the card at this level whose ui_symbol is not None and whose sprite loads
    /// sets the icon and returns. If no skill qualifies, the icon stays hidden.
    /// </summary>
    void UpdateSkillNoticeIconDisplay()
    {
        SkillNotifyImg.gameObject.SetActive(false);

        List<int> skillIds = CardUtil.GetSkillIds(_character.CardData, (int)_character.CharacterUtilData.LevelId);
        if (skillIds != null)
        {
            for (int i = 0; i < skillIds.Count; i++)
            {
                SkillConfig.skill skillCfg = SkillConfig.FindskillById((int)skillIds[i]);
                if (skillCfg != null)
                {
                    string spriteName = GetSkillNoticeSpriteName((Define.SkillNoticeType)skillCfg.ui_symbol);
                    if (!string.IsNullOrEmpty(spriteName))
                    {
                        SkillNotifyImg.sprite = UIPathDefines.GetSpriteByPath("Atlas_CharacterUICtrl", spriteName);
                        if (SkillNotifyImg.sprite != null)
                        {
                            SkillNotifyImg.gameObject.SetActive(true);
                            SkillNotifyImg.SetNativeSize();
                            return;
                        }
                    }
                }
            }
        }
        SkillNotifyImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Full white when the take skill is usable now. Otherwise the icon uses the UI gray at alpha
    /// 180/255.
    /// </summary>
    public void _updateSkillNotifyImgColor()
    {
        if (BattleUtil.CanUseTakeSkillByCharacter(_character))
        {
            SkillNotifyImg.color = Color.white;
        }
        else
        {
            SkillNotifyImg.color = new Color(ToolUtils.UIGrayColor.r, ToolUtils.UIGrayColor.g, ToolUtils.UIGrayColor.b, 180f / 255);
        }
    }

    /// <summary>
    /// During the character's own round, movement and normal attack come from the effect state.
    /// Outside it, movement is false and the counter-skill check decides _canAttack. Losing the
    /// attack between two calls grays the icon and starts the flip. A panel that stays unable does
    /// not replay it.
    /// </summary>
    public void UpdateCanAttackFlagDisplay()
    {
        _oldCanAttack = _canAttack;


        _isMyRound = BattleUtil.IsCharacterRound(_character);
        if (_isMyRound)
        {
            _canMove = _character.CharacterUtilData.CharacterEffState.CanMove;
            _canAttack = _character.CharacterUtilData.CharacterEffState.CanNormalAttack;
        }
        else
        {
            _canMove = false;
            _canAttack = _character.CharacterUtilData.CharacterEffState.CanBackSkill;
        }

        if (_canAttack)
        {
            ToolUtils.SetColor(CanAttackIcon, ToolUtils.UIWhiteColor, true, false, 0);
            AttackObjs[0].color = Color.white;

            _updateCanAttackFlagDisplay();
        }
        else if (!_canAttack && _oldCanAttack != _canAttack)
        {
            ToolUtils.SetColor(CanAttackIcon, ToolUtils.UIGrayColor, true, false, 0);
            TriggerAttacked();
        }
    }

    void _fan2(System.Action callback)
    {
    }

    public void OnUpdateRoundOperate()
    {
        UpdateCanAttackFlagDisplay();
    }

    public void OnCharacterStartMove()
    {
        gameObject.SetActive(false);
        UpdateCanAttackFlagDisplay();
    }
    public void OnCharacterMoveEnd()
    {
        gameObject.SetActive(true);
        UpdateCanAttackFlagDisplay();
    }

    public void OnTeXieStart()
    {
        gameObject.SetActive(false);
        UpdateCanAttackFlagDisplay();
    }
    public void OnTeXieEnd()
    {
        gameObject.SetActive(true);
        UpdateCanAttackFlagDisplay();
    }

    /// <summary>
    /// A dead character's panel is hidden instead of refreshed, so UpdateUI never runs at zero
    /// health from here.
    /// </summary>
    public void OnCharacterPropertyUpdate(CharacterPropertyUpdateType type)
    {
        if(_character.CharacterUtilData.CurHealth <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        UpdateUI(type);
    }

    /// <summary>
    /// The sprite name is the enum member's name, and None maps to an empty string so the caller
    /// skips it.
    /// </summary>
    public string GetSkillNoticeSpriteName(Define.SkillNoticeType noticeType)
    {
        if (noticeType == Define.SkillNoticeType.None)
        {
            return string.Empty;
        }
        return noticeType.ToString();
    }

    /// <summary>
    /// The glow is shown only when the character's player holds the current round and can attack.
    /// Otherwise it is hidden. activeSelf checks avoid redundant SetActive calls.
    /// </summary>
    private void _updateCanAttackFlagDisplay()
    {
        if (Singleton<BattleManager>.Instance.BattleMode!=null&& Character.CharacterUtilData.PlayerId == Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound)
        {
            if (_canAttack)
            {
                if (!CanAttackFlagFx.activeSelf)
                {
                    CanAttackFlagFx.SetActive(true);
                }
            }
            else
            {
                if (CanAttackFlagFx.activeSelf)
                    CanAttackFlagFx.SetActive(false);
            }
        }
        else
        {
            if (CanAttackFlagFx.activeSelf)
                CanAttackFlagFx.SetActive(false);
        }
       
    }

    /// <summary>
    /// Every attack graphic rotates to -90 on Y, which turns it edge-on. Only the first tween gets
    /// the completion callback, so the follow-up runs once rather than once per graphic.
    /// </summary>
    public void TriggerAttacked()
    {
        for (int i = 0; i < AttackObjs.Count; i++)
        {
            Tweener _temp1 = AttackObjs[i].transform.DOLocalRotate(new Vector3(0, -90f, 0), GameConfig.Instance.BattleCharacterValue.AttackFxDuration);
            if (_temp1 != null)
            {
                if (i == 0)
                {
                    _temp1.OnComplete(_onattackComplete1);
                }
            }
        }
    }

    /// <summary>
    /// While the graphic is edge-on, the first one is grayed if attack is still unavailable. The
    /// glow is refreshed and then all graphics rotate back to face front.
    /// </summary>
    private void _onattackComplete1()
    {
        if (!_canAttack)
        {
            AttackObjs[0].color = ToolUtils.UIGrayColor;
        }
        _updateCanAttackFlagDisplay();
        _onattackComplete2();
    }

    private void _onattackComplete2()
    {
        for (int i = 0; i < AttackObjs.Count; i++)
        {
            Tweener _temp1 = AttackObjs[i].transform.DOLocalRotate(Vector3.zero, GameConfig.Instance.BattleCharacterValue.AttackFxDuration);
        }
    }
    
    /// <summary>
    /// Shows the own-side background when the character belongs to the local player, and the
    /// opponent one otherwise. It does nothing without a character or player data.
    /// </summary>
    public void UpdateBacDisplay()
    {
        if (_character == null)
        {
            return;
        }

        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData() == null)
        {
            return;
        }
        if (_character.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            ImageSelf.gameObject.SetActive(true);
            ImageOppo.gameObject.SetActive(false);
        }
        else
        {
            ImageSelf.gameObject.SetActive(false);
            ImageOppo.gameObject.SetActive(true);
        }
    }
}
