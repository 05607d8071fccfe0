/*
 * Lets the user drag this object with the mouse: Update tracks the cursor's world-space movement
 * each frame, and OnMouseDrag moves the transform by that frame's delta.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class DraggableTransform : MonoBehaviour {
		Vector2 mousePreviousWorld, mouseDeltaWorld;
		Camera mainCamera;

		void Start () {
			mainCamera = Camera.main;
		}

		void Update () {
			Vector2 mousePosition = Input.mousePosition;
			Vector2 mouseWorldPos = mainCamera.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, -mainCamera.transform.position.z));
			mouseDeltaWorld = mouseWorldPos - mousePreviousWorld;

			mousePreviousWorld = mouseWorldPos;
		}

		void OnMouseDrag () {
			transform.Translate(mouseDeltaWorld);
		}
	}
}
