/*
 * Serializable grid settings that place a child by its index, with positions growing right and
 * down from its anchor point. Vertical layouts fill rows of ContainCount items left to right,
 * horizontal ones fill columns top to bottom, and each block is one cell plus its spacing.
 */
using UnityEngine;

[System.Serializable]
public class UILayout
{
    public UILayoutType Type;
    [Header("Item大小")]
    public Vector2 CellSize;
    [Header("间隔")]
    public Vector2 SpacingSize;
    [Header("行或列包含Item数")]
    public int ContainCount = 1;

    public void UpdateChildPos(GameObject child, int index)
    {
        //计算位置
        int row;
        int col = 0;
        if (Type == UILayoutType.Vertical)
        {
            row = index / ContainCount;
            col = index % ContainCount;
        }
        else
        {
            row = index % ContainCount;
            col = index / ContainCount;
        }

        // The child's own pivot shifts the position so its top-left corner sits on the block
        // origin. For a 100×50 cell with spacing 10 and pivot (0, 1), vertical with ContainCount
        // 2, index 3 is row 1, column 1, giving (110, −60).
        Vector2 pivot = (child.transform as RectTransform).pivot;
        Vector2 vec2_anchor;
        vec2_anchor = new Vector2();
        //左上
        vec2_anchor.x = col * GetBlockSizeX() + CellSize.x * pivot.x;
        vec2_anchor.y = -row * GetBlockSizeY() - CellSize.y * (1f - pivot.y);
        (child.transform as RectTransform).anchoredPosition3D = new Vector3(vec2_anchor.x, vec2_anchor.y, 0);
    }

    protected float GetBlockSizeY()
    {
        return CellSize.y + SpacingSize.y;
    }

    protected float GetBlockSizeX()
    {
        return CellSize.x + SpacingSize.x;
    }



}
