/*
 * Hides a target object, shows it after delayTime seconds and optionally hides it again after
 * DestroyDualTime, driven by TimerManager callbacks whose handle is kept in _index.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
	public GameObject gameObj;
	public float delayTime = 1.0f;
	public float DestroyDualTime = 1.0f;
	public bool PlayOnEnable = true;
	int _index = 0;
	bool _canExcute = false;
	void Awake () {
		if (_index != 0) {
			TimerManager.Instance.Stop (_index);
			_index = 0;
		}
		if (!PlayOnEnable) {
			return;
		}
		Play ();
	}

	void OnEnable () {
		if (!PlayOnEnable) {
			return;
		}
		Play ();
	}

	public void Play () {
		// A zero delay starts no timer and leaves the object as it is.
		if (delayTime == 0) {
			return;
		}
		if (gameObj == null) {
			gameObj = gameObject;
		}
		gameObj.SetActive (false);
		// Stopping the pending timer first makes a replay restart the delay instead of stacking
		// callbacks.
		if (_index != 0) {
			TimerManager.Instance.Stop (_index);
			_index = 0;
		}
		_index = TimerManager.Instance.Excute (delayTime, DelayFunc);
		_canExcute = false;
	}

	void DelayFunc () {
		gameObj.SetActive (true);
		// Only a positive duration schedules the hide, so zero or -1 leaves the object shown.
		if (DestroyDualTime != -1 && DestroyDualTime > 0) {
			_index = TimerManager.Instance.Excute (DestroyDualTime, Over);
		}
	}

	void Over () {
		gameObj.SetActive (false);
		_canExcute = true;
	}

	void OnDestroy () {
		// The pending timer is stopped so no callback reaches the object after destruction.
		if (_index != 0) {
			TimerManager.Instance.Stop (_index);
			_index = 0;
		}
	}
}
