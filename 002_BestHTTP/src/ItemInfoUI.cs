/*
 * Shows a tooltip window with a title and a body near the pointer. Instance returns the already
 * open window, or else opens it through UIManager. Show converts the pointer's screen position
 * into the root's local space. It then tries to place the panel FingerSize above the pointer. If
 * the panel's height would cross the top bound, it tries below the pointer instead, and if neither
 * fits it places the panel at the local origin.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoUI : BaseUI
{
    public static ItemInfoUI Instance
    {
        get
        {
            ItemInfoUI ui = Singleton<UIManager>.Instance.GetCurUI(UIType.ItemInfoUI) as ItemInfoUI;
            if (ui == null)
            {
                ui = Singleton<UIManager>.Instance.OpenUI(UIType.ItemInfoUI) as ItemInfoUI;
            }

            if (ui == null)
            {
                RENMERIODebuger.LogError("代码错误，界面没有正常打开");
            }

            return ui;
        }
    }

    public RectTransform RootRectTrans;
    public Text Title;
    public Text Content;

    private float left;
    private float right;
    private float top;
    private float bottom;

    [Header("手指大小")]
    public int FingerSize = 50;
    
    public override void OnLoad()
    {
        base.OnLoad();
        float scale_rate = ToolUtils.GetScreenScaleValue();

        // Fixed bounds for a 1280 by 720 area centred on zero. Show compares them against local
        // positions.
        left = -640.0f; // 左边界
        right = 640.0f;  // 右边界
        top = 360.0f;   // 顶部界
        bottom = -360.0f;// 底部界
    }

    public override void Init()
    {
        base.Init();
        SetActive(false);
    }

    public void Show(string title, string content)
    {
        SetActive(true);
        Title.text = title;
        Content.text = content;

        Vector2 cur_vector;
        if (Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // Screen-space-overlay canvases need a null camera for this conversion; the other
            // render modes use the canvas's world camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, null, out cur_vector);
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, Canvas.worldCamera, out cur_vector);
        } 
        RENMERIODebuger.LogALNOZO("pos : " + cur_vector);

        // Vector3.zero means no placement has been chosen yet, so each check below runs only while
        // pos is still zero.
        Vector3 pos = Vector3.zero;
        // 优先，手指向上检测
        if (pos == Vector3.zero)
        {
            Vector3 temp_pos = new Vector3(cur_vector.x, cur_vector.y + FingerSize, 0);
            RENMERIODebuger.LogALNOZO(string.Format("上检测,手指坐标:{0}, size:{1}, 顶部:{2}", temp_pos, RootRectTrans.sizeDelta, top));
            // Treats temp_pos.y as the panel's lower edge. Pointer y 200, FingerSize 50 and height
            // 100 give 250 + 100 = 350, which is below 360, so the panel goes above the pointer.
            if (temp_pos.y + RootRectTrans.sizeDelta.y < top)
            {
                pos = temp_pos;
            }
        }
        
        // 次要，手指向下检测
        if (pos == Vector3.zero)
        {
            // Below the pointer: y = 200 - 50 - 100 = 50 for the same numbers. This is accepted
            // whenever it is above bottom (-360).
            Vector3 temp_pos = new Vector3(cur_vector.x, cur_vector.y - FingerSize - RootRectTrans.sizeDelta.y, 0);
            RENMERIODebuger.LogALNOZO(string.Format("下检测,手指坐标:{0}, size:{1}, 底部:{2}", temp_pos, RootRectTrans.sizeDelta, bottom));
            if (temp_pos.y > bottom)
            {
                pos = temp_pos;
            }
        }

        // When both checks fail, pos is still zero and the panel lands on the local origin.
        RootRectTrans.anchoredPosition3D = pos;
    }

    public void SetActive(bool state)
    {
        Root.gameObject.SetActive(state);
    }
}
