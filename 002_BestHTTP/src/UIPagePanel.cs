/*
 * A UISinglePanel that also carries an integer page id set by its owner.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPagePanel : UISinglePanel
{
    public int PageId { get; set; }
}
