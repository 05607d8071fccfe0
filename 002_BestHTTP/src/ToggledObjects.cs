/*
 * Mirrors a Toggle onto two object lists: when it is on, activate entries are shown and deactivate
 * entries hidden, and the reverse when off. Awake applies the current state at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggledObjects : MonoBehaviour {
	public List<GameObject> activate, deactivate;

	private Toggle _toggle;

	void Awake() {
		if (_toggle == null) {
			_toggle = GetComponent<Toggle>();
		}

		_toggle.onValueChanged.AddListener(Toggle);
		Toggle(_toggle.isOn);
	}

	public void Toggle(bool val) {
		if (enabled) {
			for (int i = 0; i < activate.Count; ++i) {
				Set(activate[i], val);
			}
			for (int i = 0; i < deactivate.Count; ++i) {
				Set(deactivate[i], !val);
			}
		}
	}

	private void Set(GameObject go, bool state) {
		if (go != null) {
			go.SetActive(state);
		}
	}
}
