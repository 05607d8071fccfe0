/*
 * Shows a click effect under the mouse on the UI. A press creates the effect; holding the button
 * resets its Timing and moves it to the cursor each frame; release drops the reference so the next
 * press creates a new one.
 */
using UnityEngine;

public class MouseFxManager : Singleton<MouseFxManager>
{
    private FxBase _curFx;
    private Vector3 _vec;

    public override void Init()
    {
        base.Init();
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetMouseButtonDown(0))
        {
            FxUtilData curData = new FxUtilData();
            curData.FxType = FxType.Normal;
            curData.ParentTrans = UnitySingleton<UIRoot>.Instance.transform;
            curData.space = Space.World;
            curData.Pos = Input.mousePosition;

            // Converts the screen point into a world point on the UIRoot rectangle through the UI
            // camera, overwriting the screen position set just above.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(
                UnitySingleton<UIRoot>.Instance.transform as RectTransform, Input.mousePosition,
                UnitySingleton<UIRoot>.Instance.UICamera, out _vec);
            curData.Pos = _vec;
            this._curFx = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.FxClick.ToString(), curData) as FxBase;
        }
        else if (Input.GetMouseButton(0))
        {
            if (this._curFx != null)
            {
                this._curFx.Timing = 0;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(
                    UnitySingleton<UIRoot>.Instance.transform as RectTransform, Input.mousePosition,
                    UnitySingleton<UIRoot>.Instance.UICamera, out _vec);
                this._curFx.transform.position = _vec;
            }
        }
        else
        {
            // Reached on the release frame because GetMouseButton is already false then; the
            // effect itself is not destroyed here.
            if (Input.GetMouseButtonUp(0))
            {
                this._curFx = null;
            }
        }
    }
}
