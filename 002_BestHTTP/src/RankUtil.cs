/*
 * Builds the rank previews for every tournament config entry. Each preview gets a localized name,
 * an icon path made from the rank type, a flag for whether it is the player's current rank, and
 * rewards read from the tournament's end-of-season system mail. RankPreview holds those values
 * read-only for the preview UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankUtil
{
    /// <summary>
    /// Read once, when the class is first used. Later config changes are not seen here.
    /// </summary>
    private static Dictionary<int, TournamentConfig.tournament> _tourDict = TournamentConfig.GetDict();

    public static List<RankPreview> GetRanksPreview()
    {
        List<RankPreview> previews = new List<RankPreview>();
        // Previews follow the dictionary's enumeration order, and null entries are skipped.
        foreach (var item in _tourDict.Values)
        {
            if (item != null)
            {
                // The icon path ends in the rank type. The current-season flag compares the synced
                // now_rank with the tournament id.
                RankPreview preview = new RankPreview(
                    name: LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, item.id)),
                    ico: string.Format("Picture/BattleRecord/icon_c_{0}", item.rankType),
                    isCurSeason: ProxyRank.Instance.SyncRankMsg.now_rank == item.id,
                    items: GetItems(item)
                );

                previews.Add(preview);
            }
        }

        return previews;
    }

    private static List<ItemModel> GetItems(TournamentConfig.tournament tournament)
    {
        List<ItemModel> items = new List<ItemModel>();

        // Rewards come from the mail named by end_email. A missing mail gives an empty list.
        SystemMailConfig.systemmail mail = SystemMailConfig.FindsystemmailById(tournament.end_email);
        if (mail != null)
        {
            if (!string.IsNullOrEmpty(mail.accessory_money))
            {
                // Fields are separated by "~", and only the first two parts are used. For example,
                // "3~100" gives new ItemModel(3, 100). A value without a "~" is skipped.
                // Non-numeric parts make int.Parse throw.
                string[] strs = mail.accessory_money.Split('~');
                if (strs.Length > 1)
                {
                    ItemModel item = new ItemModel(int.Parse(strs[0]), int.Parse(strs[1]));
                    items.Add(item);
                }
            }

            if (!string.IsNullOrEmpty(mail.accessory_item))
            {
                string[] strs = mail.accessory_item.Split('~');
                if (strs.Length > 1)
                {
                    ItemModel item = new ItemModel(int.Parse(strs[0]), int.Parse(strs[1]));
                    items.Add(item);
                }
            }
        }

        return items;
    }
}

/// <summary>
/// Read-only holder for one preview. Items defaults to null, which PreviewRankGridItem handles by
/// hiding all its reward slots.
/// </summary>
public class RankPreview
{
    private string name;
    private string ico;
    private bool isCurSeason;
    private List<ItemModel> items;

    public RankPreview(string name, string ico, bool isCurSeason = false, List<ItemModel> items = null)
    {
        this.name = name;
        this.ico = ico;
        this.isCurSeason = isCurSeason;
        this.items = items;
    }

    public string Name { get { return name; } }
    public string Ico { get { return ico; } }
    public bool IsCurSeason { get { return isCurSeason; } }
    public List<ItemModel> Items { get { return items; } }
}
