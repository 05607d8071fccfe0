/*
 * Loops a guide hand between two local positions. Play cancels any pending timer, stores both
 * points and calls _play1. _play1 snaps to the source, plays fx_UI_icon_hand_on, waits 0.7 s and
 * moves to the destination over 0.7 s. _play2 then plays fx_UI_icon_hand_off, waits 0.7 s, makes a
 * zero-length move and calls _play1 again, so the cycle repeats.
 */
using UnityEngine;
using DG.Tweening;

public class FxGuideDrag : FxScript
{
    public Animator Animator;

    private Vector3 _srcPos;
    private Vector3 _dstPos;    

    private int _callIndex;

    public void PlayAnim(Vector3 pos, float tingliuDuration, float moveDuration, string animName, System.Action callback) {
        Animator.Play(animName, 0, 0);

        // Only the latest timer id is stored, and Play and OnDestroy use it to cancel the wait
        // that is still pending.
        _callIndex = TimerManager.Instance.Excute(tingliuDuration, () => {
            transform.DOLocalMove(pos, moveDuration).OnComplete(() => {
                callback();
            });
        });
    }

    public void Play(Vector3 srcPos, Vector3 dstPos) {
        if (_callIndex != 0) {
            TimerManager.Instance.Stop(_callIndex);
            _callIndex = 0;
        }

        _srcPos = srcPos;
        _dstPos = dstPos;
        _play1();
    }

    private void _play1() {
        transform.DOKill();
        transform.localPosition = _srcPos;
        PlayAnim(_dstPos, 0.7f, 0.7f, "fx_UI_icon_hand_on", _play2);
    }

    private void _play2() {
        PlayAnim(_dstPos, 0.7f, 0f, "fx_UI_icon_hand_off", _play1);
    }

    public override void UpdateDisplay(int groupId) {
        base.UpdateDisplay(groupId);
    }

    private void OnDestroy() {
        if (_callIndex != 0) {
            TimerManager.Instance.Stop(_callIndex);
            _callIndex = 0;
        }
    }
}
