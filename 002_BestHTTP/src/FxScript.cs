/*
 * Base component with empty virtual UpdateDisplay overloads, for a group id, a character or a
 * scene grid, which subclasses override.
 */
using UnityEngine;

public class FxScript : MonoBehaviour
{
    public virtual void UpdateDisplay(int groupId) {
    }

    public virtual void UpdateDisplay(CharacterBase character) {
    }

    public virtual void UpdateDisplay(SceneGrid sceneGrid) {
    }
}
