/*
 * Collects cards sharing one colour and colour number. GetCards returns the internal list itself,
 * so a caller sees later AddCard calls and its own edits change the group.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;

public class ColorPointEditModel
{
    private List<Card> _cards = new List<Card>();
    public int Color { get; private set; }
    public int ColorNum { get; private set; }

    public ColorPointEditModel(int color,int colorNum)
    {
        this.Color = color;
        this.ColorNum = colorNum;
    }

    public void AddCard(Card card)
    {
        _cards.Add(card);
    }

    public List<Card> GetCards()
    {
        return _cards;
    }
}
