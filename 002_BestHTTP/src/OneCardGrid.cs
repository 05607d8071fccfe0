/*
 * Sortable pair of a card id and an owned flag.
 */
using System;

public class OneCardGrid : IComparable<OneCardGrid>
{
    public OneCardGrid(int id,bool own)
    {
        Init(id,own);
    }
    int cardid;
    bool haved;

    public int CardID
    {
        get { return cardid; }
    }
    public bool Haved
    {
        get { return haved; }
    }
    /// <summary>
    /// Owned cards sort before unowned ones, then ids run high to low: (5,true), (9,false),
    /// (3,true) sort as (5,true), (3,true), (9,false).
    /// </summary>
    public int CompareTo(OneCardGrid other)
    {
        int compareHaved = (-1) * this.haved.CompareTo(other.Haved);
        if (compareHaved == 0)
        {
            compareHaved = (-1) * this.cardid.CompareTo(other.cardid);
        }
        return compareHaved;
    }

    public void Init(int id,bool own)
    {
        cardid = id;
        haved = own;
    }

}
