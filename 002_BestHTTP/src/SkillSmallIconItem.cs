/*
 * Small skill icon that loads the sprite named by the skill's icon_in_card at its native size.
 * When show_skill_relevance is nonzero, it also shows the skill's effect value for the card level.
 */
using NorlaLix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillSmallIconItem : MonoBehaviour
{
    public Image Image;

    [Header("技能关联数值")]
    public TextMeshProUGUI Relevance;

    public void UpdateUI(SkillConfig.skill skillData, int cardLv)
    {
        Image.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/SkillIcon/" + skillData.icon_in_card);
        Image.SetNativeSize();

        // The assignment enables the label exactly when show_skill_relevance is nonzero and fills
        // its text only then, so a hidden label keeps its old text.
        if (Relevance.enabled = (skillData.show_skill_relevance != 0))
        {
            Relevance.text = CardUtil.GetSkillEffectVal(skillData, cardLv).ToString();
        }
    }
}
