/*
 * Shows one tournament rank preview: the name, the rank icon, a marker for the current season, and
 * up to as many reward slots as there are KnapsackItem children under SeasonParent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewRankGridItem : UIItemBase<RankPreview>
{
    public Text Name;
    public Image RankIco;
    public GameObject CurSeasonObj;

    public GameObject SeasonParent;

    private KnapsackItem[] KnapsackItems;

    protected override void OnLoad()
    {
        base.OnLoad();

        if (KnapsackItems == null)
        {
            // Inactive children are included so that hidden reward slots are still found.
            KnapsackItems = SeasonParent.GetComponentsInChildren<KnapsackItem>(true);
        }
    }

    public override void SetData(RankPreview data)
    {
        base.SetData(data);
        // A null preview leaves the previous content on screen.
        if (data == null)
        {
            return;
        }

        Name.text = data.Name;
        RankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath(data.Ico);

        CurSeasonObj.SetActive(data.IsCurSeason);

        for (int i = 0, len = KnapsackItems.Length; i < len; i++)
        {
            // Reward slot i is shown and filled only when the item list exists and has an entry at
            // i. Surplus slots are hidden.
            KnapsackItems[i].gameObject.SetActive(data.Items != null && i < data.Items.Count);
            if (data.Items != null && i < data.Items.Count)
            {
                KnapsackItems[i].SetData(data.Items[i]);
            }
           
        }
    }
}
