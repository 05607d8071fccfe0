/*
 * Popup listing a card's skills at a given level, with an optional card header. Init stores the
 * config, level and card, hides the header, then rebuilds the rows. Current rows go back into a
 * pool, and each skill id with an in-card icon gets a pooled or newly loaded SkillDescItem under
 * Grid. Appear shows the panel at full alpha and schedules Disappear two seconds later. Disappear
 * fades the panel out over 0.15 seconds and then deactivates it, and Moving stays true from Appear
 * until that fade completes.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class SkillDescPanel : MonoBehaviour
{
    public TextMeshProUGUI name;
    public Image heroIcon; // 发光的底
    public GridLayoutGroup Grid;
    public CanvasGroup CanvasGroup;

    private CardConfig.card _cardConfig;
    private int _lv;
    private Card _card;

    private List<int> _skillIds;

    public List<SkillDescItem> _items = new List<SkillDescItem>();
    public List<SkillDescItem> _pools = new List<SkillDescItem>();

    public bool Moving;    // 正在移动
    public bool Using;   // 正在使用

    public void Appear()
    {
        Moving = true;
        CanvasGroup.alpha = 1.0f;

        // Appear only restores alpha; it does not reactivate the GameObject that Disappear turned
        // off.
        TimerManager.Instance.Excute(2.0f, Disappear);
    }
    public void Disappear()
    {        
        Moving = true;
        transform.DOKill();
        CanvasGroup.DOFade(0.0f, 0.15f).OnComplete(() => 
        {
            gameObject.SetActive(false);

            Moving = false;
        });
    }

    public void SetTitle(bool card = false)
    {
        // The header shows only when card is true. Init calls this with false, so a caller wanting
        // the header calls SetTitle(true) after Init, since it reads _cardConfig.
        name.gameObject.SetActive(card);
        if(card)
        {
            // The art path is "Picture/Card/" + pic + "_1", so pic "h12" gives
            // "Picture/Card/h12_1".
            heroIcon.sprite = UIPathDefines.GetSpriteByPath(@"Picture/Card/" + string.Format("{0}_1", _cardConfig.pic));
            name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _cardConfig.id));
        }
    }

    public void Init(CardConfig.card cardConfig, int lv, Card card = null)
    {
        _cardConfig = cardConfig;
        _lv = lv;
        _card = card;
        SetTitle();
        // The ids are stored here, but _updateItem fetches them again for itself.
        _skillIds = CardUtil.GetSkillIds(cardConfig, lv);

        _updateItem();
    }

    private void _initItem()
    {
        // Every current row is hidden and moved to the pool, so rows are reused rather than
        // destroyed across Init calls.
        for (int i = 0; i < _items.Count; ++i)
        {
            _items[i].gameObject.SetActive(false);
            _pools.Add(_items[i]);
        }

        _items.Clear();
    }

    private void _updateItem()
    {
        _initItem();

        List<int> skillIds = CardUtil.GetSkillIds(_cardConfig, _lv);
        if (skillIds == null || skillIds.Count == 0)
            return;

        for (int i = 0; i != skillIds.Count; ++i)
        {
            var item_config = SkillConfig.FindskillById(skillIds[i], false);
            // Skills missing from the table or without an in-card icon are skipped, so there can
            // be fewer rows than ids.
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
        // A new row is created only when the pool is empty. It is parented to Grid with z reset to
        // 0 and unit scale so the layout can place it. Pooled rows keep their existing parent and
        // sibling order.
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
            item.gameObject.SetActive(true);
            item.UpdateUI(_cardConfig, config, _lv, _card);
        }

        return item;
    }

    private SkillDescItem _instantiateItem()
    {
        // The prefab is loaded through ResourcesManager each time a new row is created.
        var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.GameObjectLoader.Load("Prefabs/UI/Item/SkillDescItem") as GameObject;
        var item = Instantiate(prefab).GetComponent<SkillDescItem>();
        return item;
    }

}
