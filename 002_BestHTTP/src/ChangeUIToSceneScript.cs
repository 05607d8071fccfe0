/*
 * Moves a UI element out of its hierarchy into the scene as a world-space canvas, then back.
 * Change sets the Scene_UI layer and detaches the element. It places it on the left or right by a
 * mirrored x of ∓7.71, tilts it 45 degrees, scales it to 0.015 and makes its Canvas world-space
 * with override sorting order 5. Recycle only restores the parent.
 */
using UnityEngine;

public class ChangeUIToSceneScript : MonoBehaviour
{

    private Transform _oldParent;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Change(bool self)
    {
        // Only the first call records the parent; after SetParent(null) the parent is null, so a
        // second call would otherwise lose the original.
        if (_oldParent == null)
        {
            _oldParent = this.transform.parent;
        }

        ToolUtils.SetLayer(gameObject, LayerMask.NameToLayer("Scene_UI"));
        this.transform.SetParent(null);
        // self places the element at x -7.71 and otherwise at the mirrored x 7.71, with the same y
        // and z.
        if (self)
        {
            (this.transform as RectTransform).anchoredPosition3D = new Vector3(-7.71f, -0.463f, 1.33f);
        }
        else
        {
            (this.transform as RectTransform).anchoredPosition3D = new Vector3(7.71f, -0.463f, 1.33f);
        }

        this.transform.localEulerAngles = new Vector3(45f, 0, 0);
        this.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);

        Canvas canvas = GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = this.gameObject.AddComponent<Canvas>();
        }
        canvas.renderMode = RenderMode.WorldSpace;
        canvas.overrideSorting = true;
        canvas.sortingOrder = 5;
    }

    /// <summary>
    /// Layer, Canvas settings and transform values set by Change are left as they are.
    /// </summary>
    public void Recycle()
    {
        if (_oldParent != null)
        {
            this.transform.SetParent(_oldParent);
        }
    }

}
