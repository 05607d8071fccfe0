/*
 * Panel showing a card's full skill list at a level, plus an optional header with art, name,
 * attack, hp and level badge. Init shows or hides the header by the figure flag and fills it only
 * when a card is passed. It then rebuilds the rows with a pool: existing rows are hidden and
 * pooled, and each skill with an in-card icon reuses a pooled row or loads a new SkillDescItem
 * under Grid. Skill ids come from CardUtil.GetAllSkillIds.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillPreviewPanel : MonoBehaviour
{
    [Header("形象抬头")]
    public GameObject FigureObj;

    [Header("形象贴图")]
    public Image HeroImage;

    [Header("名字")]
    public TextMeshProUGUI HeroNameText;

    [Header("攻击")]
    public TextMeshProUGUI AttackText;

    [Header("血量")]
    public TextMeshProUGUI HpText;

    [Header("等级")]
    public Image LvImage;

    public GridLayoutGroup Grid;

    private CardConfig.card _cardConfig;
    private int _lv;
    private Card _card;

    public List<SkillDescItem> _items = new List<SkillDescItem>();
    public List<SkillDescItem> _pools = new List<SkillDescItem>();

    /// <summary>
    /// The header is filled only when a card is given; the skill rows are built either way.
    /// </summary>
    public void Init(CardConfig.card cardConfig, int lv, Card card = null, bool figure = false)
    {
        _cardConfig = cardConfig;
        _lv = lv;
        _card = card;
        // The header's visibility follows figure alone, so with figure true and no card it shows
        // whatever values it last held.
        FigureObj.SetActive(figure);
        if (_card != null)
            _updateHero();
        _updateItem();
    }

    private void _initItem()
    {
        for (int i = 0; i < _items.Count; ++i)
        {
            _items[i].gameObject.SetActive(false);
            _pools.Add(_items[i]);
        }

        _items.Clear();
    }

    private void _updateHero()
    {
        // Values come from the Card instance rather than _cardConfig. The level badge sprite is
        // "card_lv_" + Lv, so Lv 3 gives "card_lv_3".
        HeroImage.sprite = UIPathDefines.GetSpriteByPath(@"Picture/Card/" + _card.card.pic + "_1");
        HeroNameText.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _card.card.id));
        AttackText.text = _card.Atk.ToString();
        HpText.text = _card.Hp.ToString();

        LvImage.sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "card_lv_" + _card.Lv);
    }

    private void _updateItem()
    {
        _initItem();

        // Uses the full skill list for the config and level, not only the current skill ids.
        List<int> skillIds = CardUtil.GetAllSkillIds(_cardConfig, _lv);
        if (skillIds == null || skillIds.Count == 0)
            return;

        for (int i = 0; i != skillIds.Count; ++i)
        {
            var item_config = SkillConfig.FindskillById(skillIds[i], false);
            // Skills missing from the table or lacking an in-card icon get no row.
            if (item_config == null || string.IsNullOrEmpty(item_config.icon_in_card))
                continue;

            var item = _provideItem(skillIds[i]);
            if (item != null)
            {
                _items.Add(item);
            }
        }
    }

    private SkillDescItem _provideItem(int skillId)
    {
        var config = SkillConfig.FindskillById(skillId, false);
        if (config == null || string.IsNullOrEmpty(config.icon_in_card))
            return null;

        SkillDescItem item = null;
        // A new row is made only when the pool is empty; it is parented to Grid with z set to 0
        // and unit scale.
        if (_pools.Count <= 0)
        {
            item = _instantiateItem();
            item.transform.SetParent(Grid.transform);
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0.0f);
            item.transform.localScale = Vector3.one;
        }
        else
        {
            item = _pools[0];
            _pools.RemoveAt(0);
        }

        if (item != null)
        {
            // Moving each row to the end as it is handed out keeps Grid order equal to skill id
            // order, including pooled rows whose old position may differ.
            item.transform.SetAsLastSibling();
            item.gameObject.SetActive(true);
            item.UpdateUI(_cardConfig, config, _lv, _card);
        }

        return item;
    }

    private SkillDescItem _instantiateItem()
    {
        var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.GameObjectLoader.Load("Prefabs/UI/Item/SkillDescItem") as GameObject;
        var item = Instantiate(prefab).GetComponent<SkillDescItem>();
        return item;
    }
}
