/*
 * Letterboxes or pillarboxes the attached camera so its viewport keeps a height-to-width ratio
 * between 0.52 and 0.56, but only when GameConfig reports Define.PhoneType.iPad at Start; the rect
 * is computed once there.
 */
using UnityEngine;
 
public class CameraAdapter : PhoneAdapter
{
    public float screenHeight;                         // 屏幕的高度设定
    public float screenWidth;                          // 屏幕的宽度设定

    void Start()
    {
        if (_CheckModel()) {
            UpdateCamera();        // 调用自动适配方法
        }
    }

    private bool _CheckModel()
    {
        return GameConfig.Instance.PhoneType == Define.PhoneType.iPad;
    }

    // 自动适配方法
    void UpdateCamera()
    {
        screenHeight = Screen.height;                      // 获取屏幕高度
        screenWidth = Screen.width;                        // 获取屏幕宽度
        Rect rect = new Rect();
        // Taller screens get bars at top and bottom: for 2048x1536, 1536/2048 = 0.75, so height =
        // 2048*0.56/1536 ≈ 0.747 and y = (1 - 0.747)/2 ≈ 0.127.
        if (screenHeight / screenWidth > 0.56f)
        {
            rect.width = 1;
            rect.height = screenWidth * 0.56f / screenHeight;
            rect.x = 0;
            rect.y = (1 - rect.height) / 2;
        }
        else if (screenHeight / screenWidth < 0.52f)
        {
            rect.width = screenHeight / 0.52f / screenWidth;
            rect.height = 1;
            rect.x = (1- rect.width) / 2;
            rect.y = 0;
        }
        else
        {
            rect.width = 1;
            rect.height = 1;
            rect.x = 0;
            rect.y = 0;
        }
        GetComponent<Camera>().rect = rect;// 自动调整游戏画面大小
    }

}
