/*
 * Renders one arena win-count reward row: a description with its win index, an icon, and reward
 * item slots. A toggle marks the row whose index equals the player's current win count. All values
 * are read from ProxyArena.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaAwardItem : UIItemBase<ArenaAwardConfig.arenaaward>
{
    public GameObject KnapParent;
    public Toggle Toggle;
    public Image Icon;
    public Text Desc;
    private KnapsackItem[] _knapItems;

    public override void SetData(ArenaAwardConfig.arenaaward data)
    {
        base.SetData(data);

        _knapItems = KnapParent.GetComponentsInChildren<KnapsackItem>();
        // The search skips inactive slots; when none are found under KnapParent, four are created
        // and the lookup is repeated.
        if (_knapItems == null || _knapItems.Length <= 0)
        {
            for (int j = 0; j < 4; j++)
            {
                ToolUtils.CreateItem<KnapsackItem>(KnapParent, "KnapSmallItem");
            }
            _knapItems = KnapParent.GetComponentsInChildren<KnapsackItem>();
        }

        int index = Singleton<ProxyArena>.Instance.GetAwardIndex(data.id);

        // Only the row whose index equals the current win count is toggled on.
        Toggle.isOn = Singleton<ProxyArena>.Instance.GetWinTimes() == index;
        Desc.text = string.Format(TextUtil.Arena_Award_Desc, index);
        Icon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Prop", data.award_icon);
        var models = Singleton<ProxyArena>.Instance.GetAwardByWin(index).GetItemModels();
        if (_knapItems != null)
        {
            for (int i = 0, j = _knapItems.Length; i < j; i++)
            {
                // Slots beyond the reward count are hidden, e.g. 4 slots and 3 rewards hide the
                // last one.
                bool isInArray = (i < models.Count);
                _knapItems[i].gameObject.SetActive(isInArray);
                if (isInArray)
                {
                    _knapItems[i].SetData(models[i]);
                }
            }
        }
    }
}
