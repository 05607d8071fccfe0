/*
 * Replays an opponent use-card animation for an item and relays its flip and end callbacks to the
 * BattleOppoCardsPanel set by Init. Play also starts a timer. Update reports the end itself once
 * 1.3 seconds of frame time have passed, then stops counting.
 */
using UnityEngine;

public class OppoUseCardAnimEvent : MonoBehaviour
{
    public Animation Animation;
    public Transform Root;

    private BattleOppoCardsPanel _manager;
    private BattleOppoCardItem _item;
    private bool _startPlay;
    private float _statPlaying;

    public void Init(BattleOppoCardsPanel manager) {
        _manager = manager;
        _startPlay = false;
    }

    public void Play(BattleOppoCardItem item) {
        _item = item;

        Animation.gameObject.SetActive(false);
        Animation.gameObject.SetActive(true);
        Animation.Stop();
        Animation.Play();

        _startPlay = true;
        _statPlaying = 0;
    }

    public void OnFlipCard() {
        _manager.OnFiliItem(_item);
    }

    public void OnUseAnimEnd() {
        _manager.OnUseAnimEnd(_item);
    }

    private void Update() {
        if(_startPlay) {
            _statPlaying += Time.deltaTime;

            if(_statPlaying >= 1.3f) {
                _statPlaying = 0f;
                _startPlay = false;

                OnUseAnimEnd();
            }
        }
    }
}
