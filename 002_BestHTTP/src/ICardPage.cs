/*
 * Reports how many pages of cards there are.
 */
using UnityEngine;

public interface ICardPage
{
    int GetPageCount();
}
