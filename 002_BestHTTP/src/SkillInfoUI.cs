/*
 * Tooltip that shows a skill text near the pointer. Create opens the screen and calls Show, which
 * sets the text and tries a spot above the pointer, with 140 units kept free below top. If that
 * does not fit, it tries a fixed spot below the pointer; if neither fits, it uses the origin. The
 * x value is then clamped so that x + 155 stays within right. Invoke_Close resets the position for
 * the next Show.
 */
using UnityEngine;
using TMPro;

public class SkillInfoUI : BaseUI
{
    public RectTransform RootRectTrans;

    public TextMeshProUGUI Title;

    // 屏幕边界值
    private float left;
    private float right;
    private float top;
    private float bottom;

    [Header("手指大小")]
    public int FingerSize = 50;

    private string myText = string.Empty;

    public static void Create(string content = "")
    {
        // The result of OpenUI is cast without a check, so Show is only reached when the opened
        // screen is a SkillInfoUI.
        BaseUI node = UIManager.Instance.OpenUI(UIType.SkillInfoUI);
        (node as SkillInfoUI).Show(content);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // 计算屏幕边界值
        left = -640;
        right = 640;
        top = 360;
        bottom = -360;
    }

    public void Show(string content)
    {
        Title.text = content;

        // 获取屏幕坐标
        Vector2 mousePos;

        if (Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, null, out mousePos);
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, Canvas.worldCamera, out mousePos);
        }

        // 进行边缘检测    依次检测 上下 记录回弹Vector
        Vector3 retval = Vector3.zero;
        if (retval == Vector3.zero)
        {
            // 上检测
            var itemUp = new Vector3(mousePos.x, mousePos.y + FingerSize, 0);
            RENMERIODebuger.LogALNOZO($"上检测,手指坐标:{itemUp}, size:{RootRectTrans.sizeDelta}, 顶部:{top}");
            // For example, with pointer y 50, FingerSize 50 and panel height 100: 100 + 100 = 200
            // is below 360 - 140 = 220, so the panel goes to y 100.
            if (itemUp.y + RootRectTrans.sizeDelta.y < top - 140)
            {
                retval = itemUp;
            }
        }

        if (retval == Vector3.zero)
        {
            // 下检测
            var itemDown = new Vector3(mousePos.x, mousePos.y - FingerSize - 140, 0);
            RENMERIODebuger.LogALNOZO($"下检测,手指坐标:{itemDown}, size:{RootRectTrans.sizeDelta}, 底部:{bottom}");
            if (itemDown.y > bottom)
            {
                retval = itemDown;
            }
        }

        // For example, x 600 plus 155 passes right 640, so x becomes 485. Only the right side is
        // clamped.
        if (retval.x + 155 > right)
        {
            retval.x = right - 155;
        }

        RootRectTrans.anchoredPosition3D = retval;
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        RootRectTrans.anchoredPosition3D = Vector3.zero;
    }
}
