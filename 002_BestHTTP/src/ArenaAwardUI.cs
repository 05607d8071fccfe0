/*
 * Builds the arena reward screen as a single list under parent. The list holds four rule entries
 * loaded once in OnLoad from the language table, followed by one award entry per row of
 * ArenaAwardConfig. Each Init rebuilds the list through UpdateUI and moves the list back to the
 * offset it had at load, so OnLoad must run before Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArenaAwardUI : BaseUI
{
    public GameObject prefab;
    public Transform parent;
    public GameObject awardPrefab;
    private Vector2 contentPos;
    private List<RankRule> _ruleData = new List<RankRule>();
    /// <summary>
    /// Every item UpdateUI created, rule and award alike. A non-empty list tells the next refresh
    /// to destroy the old children before building new ones.
    /// </summary>
    private List<GameObject> childDatas = new List<GameObject>();

    public override void Init()
    {
        base.Init();

        this.UpdateUI();
    }
    public override void OnLoad()
    {
        base.OnLoad();

        this.InitRuleDatas();
        // The offset is captured only once, so each rebuild returns the list to this starting
        // scroll position.
        contentPos = parent.GetComponent<RectTransform>().anchoredPosition;
    }

    /// <summary>
    /// UI 刷新
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();

        //清空数据
        if (childDatas.Count != 0)
        {
            ToolUtils.DestroyChildren(parent);
            childDatas.Clear();
        }

        for (int i = 0, len = _ruleData.Count; i < len; i++)
        {
            RankRuleItem temp = GameObject.Instantiate<GameObject>(prefab).GetComponent<RankRuleItem>();
            temp.SetData(_ruleData[i]);
            ToolUtils.SetParentAndReset(temp.transform, parent);
            childDatas.Add(temp.gameObject);
        }
        

        //创建item
        List<ArenaAwardConfig.arenaaward> datas = ArenaAwardConfig.GetDict().Values.ToList();
        for (int i = 0, len = datas.Count; i < len; i++)
        {
            ArenaAwardItem temp = GameObject.Instantiate<GameObject>(awardPrefab).GetComponent<ArenaAwardItem>();
            temp.SetData(datas[i]);
            ToolUtils.SetParentAndReset(temp.transform, parent);
            childDatas.Add(temp.gameObject);
        }

        // The offset is reset after the rebuild, so every reopen starts at the offset captured in
        // OnLoad rather than where the player last scrolled.
        parent.GetComponent<RectTransform>().anchoredPosition = contentPos;
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }

    private void InitRuleDatas()
    {
        // Keys ArenaRuleTitle_1 to _4 and ArenaRuleContent_1 to _4 give exactly four rules, and
        // each text is passed through Escaping before it is stored.
        for(int i = 1; i <= 4; i++)
        {
            RankRule temp = new RankRule(ToolUtils.Escaping(LanguageConfig.Get(string.Format("ArenaRuleTitle_{0}", i))),
                ToolUtils.Escaping(LanguageConfig.Get(string.Format("ArenaRuleContent_{0}", i))));
            _ruleData.Add(temp);
        }
    }
}
