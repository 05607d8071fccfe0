/*
 * Replays an opponent card-drop animation for one item and relays its flip and end callbacks to
 * the BattleOppoCardsPanel set by Init, always with the item from the latest PlayDrop.
 */
using UnityEngine;
using UnityEngine.UI;

public class OppoBaoPaiEvent : MonoBehaviour {
    public Animation Animation;
    public Transform Root;

    private BattleOppoCardsPanel _manager;
    private BattleOppoCardItem _item;

    public void Init(BattleOppoCardsPanel manager) {
        _manager = manager;
    }

    public void PlayDrop(BattleOppoCardItem item) {
        _item = item;

        Animation.gameObject.SetActive(false);
        Animation.gameObject.SetActive(true);
        Animation.Stop();
        Animation.Play();
    }
    public void OnFlipCard() {
        _manager.OnFiliItem(_item);
    }

    public void OnDropAnimEnd() {
        _manager.OnDropAnimEnd(_item);
    }
}
