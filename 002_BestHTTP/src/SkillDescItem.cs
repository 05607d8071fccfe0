/*
 * Fills one skill row with its localized name and level-based description, an icon created on
 * first use and a lock overlay showing the unlock level; repeated calls reuse that icon.
 */
using NorlaLix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillDescItem : MonoBehaviour
{
    public SkillSmallIconItem IconItem;

    public TextMeshProUGUI DescTxt;

    public TextMeshProUGUI SkillNameTxt;

    public RectTransform IconRoot;

    public GameObject LockObj;

    public Text LockText;

    public void UpdateUI(CardConfig.card config, SkillConfig.skill skillConfig, int lv, Card card = null)
    {
        card = null;
        if (IconItem == null)
        {
            IconItem = _instantiateItem();
            IconItem.transform.SetParent(IconRoot.transform);
            IconItem.transform.localPosition = Vector3.zero;
            IconItem.transform.localScale = Vector3.one;
        }
        int changeLv = lv;
        string desc = Singleton<ProxyCard>.Instance.SetLvRelatedData(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SkillConfig, skillConfig.id)), changeLv, card);
        DescTxt.text = desc;

        // 技能名字
        string skillName = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SkillConfig, skillConfig.id));
        SkillNameTxt.text = skillName;

        //解锁检查
        bool isUnlock = CardUtil.IsUnlockSkill(config, skillConfig.id, lv);
        LockObj.SetActive(!isUnlock);
        // activeInHierarchy is also false while a parent is inactive, so the unlock-level text is
        // written only when the locked overlay is actually visible.
        if (LockObj.activeInHierarchy)
        {
            LockText.text = string.Format(TextUtil.Card_Skill_Unlock_Lv, CardUtil.GetSkillUnlockLv(config, skillConfig.id));
        }

        IconItem.UpdateUI(skillConfig, lv);
    }

    private SkillSmallIconItem _instantiateItem()
    {
        var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.GameObjectLoader.Load("Prefabs/UI/Item/SkillSmallIconItem", true, false) as GameObject;
        SkillSmallIconItem item = UnityEngine.GameObject.Instantiate(prefab).GetComponent<SkillSmallIconItem>();
        return item;
    }
}
