/*
 * Seats items in a fixed set of anchor transforms, with one item per anchor. Assign flies an
 * item's effect object to the first free anchor and records it, and Pop frees that anchor again.
 * GetBattleFeiItemCount reports how many items are seated. The anchor-to-item mapping is kept in
 * _rootItems, and the seated items in _battleFeiItems.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BattleFeiSumonerLogic : MonoBehaviour
{
    public List<Transform> FeiRoots;
    private bool _init = false;
    private List<BattleFeiItem> _battleFeiItems = new List<BattleFeiItem>();
    /// <summary>
    /// Maps an anchor index in FeiRoots to the item holding it; a missing key means the anchor is
    /// free.
    /// </summary>
    private Dictionary<int, BattleFeiItem> _rootItems = new Dictionary<int, BattleFeiItem>();

    private void Init()
    {
        // State is cleared only on first use; later calls keep what is seated.
        if (_init)
        {
            return;
        }

        _battleFeiItems.Clear();
        _rootItems.Clear();

        _init = true;
    }

    public void Assign(BattleFeiItem item)
    {
        Init();

        // Places the item in the first root that no held item occupies. If
        // every root is taken, the item is not added, but the broadcast still happens.
        for (int i = 0; i < FeiRoots.Count; i++)
        {
            if (!_rootItems.ContainsKey(i))
            {
                // Earlier tweens on the effect are stopped so they do not fight this move.
                item.FxFeiInSummonerObj.transform.DOKill();
                item.FxFeiInSummonerObj.transform.DOMove(FeiRoots[i].transform.position, 0.8f).OnComplete(() =>
                {
                    // After the 0.8 second flight the effect is parented to the anchor and its
                    // rotation is zeroed, so from then on it follows the anchor.
                    item.FxFeiInSummonerObj.transform.parent = FeiRoots[i].transform;
                    item.FxFeiInSummonerObj.transform.localEulerAngles = Vector3.zero;
                });

                _battleFeiItems.Add(item);
                _rootItems[i] = item;
                break;
            }
        }

        Messenger.Broadcast(MSG_UI.MSG_UI_UPDATE_FEI_DISPLAY.ToString());
    }

    public void Pop(BattleFeiItem item)
    {
        _battleFeiItems.Remove(item);
        for (int i = 0; i < FeiRoots.Count; i++)
        {
            // Frees the first anchor held by this item, so Assign can reuse it.
            if (_rootItems.TryGetValue(i, out BattleFeiItem held) && held == item)
            {
                _rootItems.Remove(i);
                break;
            }
        }
    }

    public int GetBattleFeiItemCount()
    {
        return _battleFeiItems.Count;
    }
}
