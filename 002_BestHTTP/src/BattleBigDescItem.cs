/*
 * Builds the large entry of the battle description side panel. After the base Show fills in card,
 * skill and level data, it mirrors the layout by owner. It then writes a title, a level-aware
 * description and one of two icons.
 */
using MSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BattleBigDescItem : BattleDescItem
{
    public TextMeshProUGUI DescTxt;

    public Image Icon1;
    public Image Icon2;
    public GameObject IconRoot;
    public GameObject DescRoot;

    private string _tempStr;

    public override void Init(BattleDescSidePanel manager)
    {
        _manager = manager;
        Timing = 0;
        gameObject.name = "BattleBigDescItem";
        // Height 133 and the Big level type mark this as the large entry; Timing restarts at 0 on
        // each Init.
        Height = 133;
        _battleDescLevelType = BattleDescLevelType.Big;
    }

    public override void Show(uint playerId, int index, BattleDescType battleDescType, int cardId = 0, int cardLv = 0, int skillId = 0, float liveTime = 2f)
    {
        base.Show(playerId, index, battleDescType, cardId, cardLv, skillId, liveTime);
        // The local player's entries put the text at x 0 and the icon at x -178. The opponent's
        // entries put the text at x -77 and the icon at x 178. Y and z stay unchanged.
        DescRoot.transform.transform.localPosition = new Vector3(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id == playerId ? 0 : -77, DescRoot.transform.transform.localPosition.y, DescRoot.transform.transform.localPosition.z);
        IconRoot.transform.transform.localPosition = new Vector3(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id == playerId ? -178 : 178, IconRoot.transform.transform.localPosition.y, IconRoot.transform.transform.localPosition.z);
        UpdateUI();
    }

    public void UpdateUI()
    {
        base.UpdateUI();
        if (_cardData != null)
        {
            // For type 1 cards the title joins the card name and skill name with '---', and is
            // written only when skill data exists. Other card types show just the card name.
            if (_cardData.type == 1)
            {
                if (_skillData != null)
                {
                    //单位的技能框改动
                    TitleTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _cardData.id)) + "---" + _skillData.name;
                }
            }
            else
            {
                TitleTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _cardData.id));
            }
        }
        // Skill-related types show the skill description with values filled in for _cardLv. Every
        // other type shows the card description after BattleUtil.RemoveSizeTxt.
        if (_battleDescType == BattleDescType.Skill || _battleDescType == BattleDescType.TakeSkillSelectTarget)
        {
            if (_skillData != null)
            {
                DescTxt.text = Singleton<ProxyCard>.Instance.SetLvRelatedData(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SkillConfig, _skillData.id, true)), _cardLv);
            }
        }
        else
        {
            if (_cardData != null)
            {
                DescTxt.text = BattleUtil.RemoveSizeTxt(Singleton<ProxyCard>.Instance.SetLvRelatedData(_cardData, _cardLv));
            }
        }
        _showIconDisplay(_battleDescType);
    }

    public void SetCardSkin(string name)
    {
        _tempStr = name;
    }

    private void _showIconDisplay(BattleDescType type)
    {
        // Icon1 is used only for UseCardSelectTarget; every other type shows Icon2, so exactly one
        // icon is active.
        if (type == BattleDescType.UseCardSelectTarget)
        {
            Icon1.gameObject.SetActive(true);
            Icon2.gameObject.SetActive(false);
        }
        else
        {
            Icon2.gameObject.SetActive(true);
            Icon1.gameObject.SetActive(false);
        }
    }

    public override void Appear()
    {
        base.Appear();
    }

    public override void Disappear()
    {
        base.Disappear();
    }
}
