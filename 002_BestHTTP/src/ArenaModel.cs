/*
 * Keeps the latest arena sync message. On each update after the first, it compares the new message
 * with the previous one and broadcasts either a state-change or a card-change message. It also
 * exposes the current and alternative card ids as freshly built Card lists.
 */
using System.Collections.Generic;
using MSG;

public class ArenaModel
{
    public SyncArenaMsg ArenaMsg { get; private set; }
    /// <summary>
    /// 比赛结算的时候的，可回到的次数
    /// </summary>
    public int WinBackTimes { get; private set; }

    public void RecordTimes()
    {
        if (ArenaMsg.cur_state != 0)
        {
            WinBackTimes = ArenaMsg.win_times;
        }
        else
        {
            WinBackTimes = 0;
        }
    }

    public void Init(SyncArenaMsg arenaMsg)
    {
        if (ArenaMsg == null)
        {
            ArenaMsg = arenaMsg;
            RecordTimes();
        }
        else
        {
            SyncArenaMsg oldMsg = ArenaMsg;
            // RecordTimes runs before ArenaMsg is replaced, so WinBackTimes is taken from the
            // previous message.
            RecordTimes();
            ArenaMsg = arenaMsg;
            bool stateChange = oldMsg.cur_state != ArenaMsg.cur_state;
            if (stateChange)
            {
                Messenger.Broadcast(MSG_ARENA.MSG_ARENA_STATE_CHANGE.ToString());
            }
            else
            {
                // Cards count as changed when the counts differ or an old id is missing from the
                // new list, e.g. [1,2,3] to [1,2,4]. Duplicates are not counted, so [1,1,2] to
                // [1,2,2] is treated as unchanged.
                bool cardChange = oldMsg.cur_cards.Count != ArenaMsg.cur_cards.Count;
                if (!cardChange)
                {
                    foreach (int id in oldMsg.cur_cards)
                    {
                        if (!ArenaMsg.cur_cards.Contains(id))
                        {
                            cardChange = true;
                            break;
                        }
                    }
                }
                if (cardChange)
                {
                    Messenger.Broadcast(MSG_ARENA.MSG_ARENA_CARDS_CHANGE.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Each call builds new Card objects, so lists from two calls never share instances.
    /// </summary>
    public List<Card> GetCurCards()
    {
        List<Card> lsCards = new List<Card>();
        foreach (int id in ArenaMsg.cur_cards)
        {
            lsCards.Add(new Card(id, 10, 0,false,false));
        }
        return lsCards;
    }
    public List<Card> GetAlternativeCards()
    {
        List<Card> lsCards = new List<Card>();
        foreach (int id in ArenaMsg.alternative_cards)
        {
            lsCards.Add(new Card(id, 10, 0,false,false));
        }
        return lsCards;
    }
}
