/*
 * Draws an arched aiming line from a source point to the spot under the pointer, with an arrow
 * head at its tip. ArrowTo starts aiming, and UpdateLogic must then be called every frame to
 * follow pointer input until the button is released or Stop is called. HoldOn smooths the pointer,
 * raycasts to find the end point and builds the curve into the LineRenderer. ArrowLogic reads the
 * last two line positions back to place and orient the arrow. ChangeColor switches the line colors
 * and the arrow material between green and red, and shows the cross marker only in red.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BattleCurve : MonoBehaviour {
    public Material[] JianTouMats;

    public GameObject ArrowObj;
    public GameObject ChaObj;
    public BoxCollider Collider;
    public MeshRenderer ArrowMesh;
    public LineRenderer LineRenderer;
    public int VertexCount = 100;

    private Vector3 _startPoint;
    private Vector3 _midPoint;
    private Vector3 _endPoint;
    private Vector3 _vec3MouseScreenSpace;

    private Vector3 _srcPos;
    private bool _using;
    private Action _overCallback;
    private OperateBehavior2 _manager;
    private BattleInputBase _inputManager;
    private float _lerpValue = 200;

    private Vector3 _mousePosition;

    /// <summary>
    /// 指示线颜色
    /// </summary>
    public enum LineColor
    {
        None = 0,

        Green = 1,

        Red = 2,
    }
     
    private LineColor _colorType = LineColor.None;

    public void Init(OperateBehavior2 manager) {
        _manager = manager;
        ArrowObj.gameObject.SetActive(false);
        ArrowObj.gameObject.SetActive(false);

        // The local player's curve uses a factor of 200 and others use 10. At 60 fps the lerp
        // weight is 200/60 ≈ 3.3, which Lerp clamps to 1, so the curve jumps straight to the
        // pointer. With 10 the weight is about 0.17, so the curve eases toward it.
        _lerpValue = (_manager.Manager.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id) ? 200 : 10;
        // _colorType starts as None, so this call is never skipped by ChangeColor's same-color
        // check.
        ChangeColor(LineColor.Red);
    }
    /// <summary>
    /// 指示当前选择的位置和目的地
    /// </summary>
    public void ArrowTo(Vector3 srcPos, Action overCallback = null) {
        _srcPos = srcPos;
        LineRenderer.enabled = true;

        _startPoint = _srcPos;

        _using = true;
        _overCallback = overCallback;

        // Seeds the smoothed pointer with the current position so the first HoldOn does not ease
        // in from a stale point.
        _mousePosition = _manager.Manager.BattleMouseInputCtrl.MousePosition;
        HoldOn();
    }

    public void UpdateLogic(){
        // Once aiming ends, whether through Hide or Stop, each visual is turned off here on the
        // next call.
        if(!this._using){
            if(ArrowObj.activeSelf){
               ArrowObj.gameObject.SetActive(false); 
            }
            if(ChaObj.activeSelf){
                ChaObj.gameObject.SetActive(false);
            }
            if(LineRenderer.enabled){
                LineRenderer.enabled = false;
            }
            return;
        }


        if(_manager.Manager.BattleMouseInputCtrl.GetMouseButtonDown){
            // Snapping on press stops the smoothing from sweeping across from the previous aim.
            _mousePosition = _manager.Manager.BattleMouseInputCtrl.MousePosition;
        }

        if (_manager.Manager.BattleMouseInputCtrl.GetMouseButton){
           HoldOn();
        }
        else if(_manager.Manager.BattleMouseInputCtrl.GetMouseButtonUp){
            // The arrow is still placed on the frame of release, using the last curve built.
            Hide();
        }
        ArrowLogic();
    }

    /// <summary>
    /// 隐藏指向线
    /// </summary>
    public void Hide() {
        // Returns early when the line is already hidden, so the callback fires at most once per
        // ArrowTo.
        if (!LineRenderer.enabled)
            return;
        LineRenderer.enabled = false;
        LineRenderer.SetPosition(0, _srcPos);
        _using = false;
        if (_overCallback != null) {
            _overCallback();
            _overCallback = null;
        }
       
    }

    private void HoldOn() {
        // Time.deltaTime * _lerpValue is the per-frame blend weight toward the real pointer; see
        // Init for the two rates.
        _mousePosition = Vector3.Lerp(_mousePosition, _manager.Manager.BattleMouseInputCtrl.MousePosition, Time.deltaTime * _lerpValue);


        var ray = Camera.main.ScreenPointToRay(_mousePosition);
        RaycastHit hit;
        //避免地面遮挡从而获取到错误坐标
        if (Physics.Raycast(ray, out hit, 1000, LayerMask.GetMask("Operate"))) {
            var target = hit.collider.gameObject;
            _endPoint = hit.point;
        }
        //控制线的弧度
         _midPoint = new Vector3((_startPoint.x + _endPoint.x) / 2, _startPoint.y + 3, (_startPoint.z + _endPoint.z) / 2);
        //设置抛物线的点位置
        List<Vector3> vertexs = new List<Vector3>();
        // Lerping between two lerps is a quadratic Bezier. With VertexCount 100 the step is 0.01,
        // giving about 101 samples.
        for (float i = 0; i <= 1; i += 1f / VertexCount){
            var p1 = Vector3.Lerp(_startPoint, _midPoint, i);
            var p2 = Vector3.Lerp(_midPoint, _endPoint, i);
            var p = Vector3.Lerp(p1,p2, i);
            vertexs.Add(p);
        }
        // Removing five tail samples ends the line short of the target, where the arrow head sits.
        // ArrowLogic reads the last two positions, so at least seven samples must be produced.
        vertexs.RemoveAt(vertexs.Count - 1);
        vertexs.RemoveAt(vertexs.Count - 1);
        vertexs.RemoveAt(vertexs.Count - 1);
        vertexs.RemoveAt(vertexs.Count - 1);
        vertexs.RemoveAt(vertexs.Count - 1);
        LineRenderer.positionCount = vertexs.Count;
        LineRenderer.SetPositions(vertexs.ToArray());
    }

    private void ArrowLogic() {
        if (!ArrowObj.activeSelf){
            ArrowObj.SetActive(true);
        }
        ArrowObj.transform.localPosition = LineRenderer.GetPosition(LineRenderer.positionCount - 1);
        var dotPostion = LineRenderer.GetPosition(LineRenderer.positionCount - 1) - LineRenderer.GetPosition(LineRenderer.positionCount - 2);
        // Looks along the direction of the last segment, scaled by 4 from the second-to-last
        // vertex, so the arrow follows the curve's tangent.
        ArrowObj.transform.LookAt(dotPostion * 4 + LineRenderer.GetPosition(LineRenderer.positionCount - 2));


        // The cross marker follows the raycast end point only in red mode.
        if (_colorType == LineColor.Red){
            if (!ChaObj.activeSelf){
                ChaObj.SetActive(true);
            }
            ChaObj.transform.localPosition = _endPoint;
        }
    }

    /// <summary>
    /// 准备处理其他逻辑还不能隐藏指向线
    /// </summary>
    public void Stop() {
        // Unlike Hide, this leaves the line enabled and does not invoke the callback.
        _using = false;
    }

    public void ChangeColor(LineColor colorType) {
        if (_colorType == colorType) {
            return;
        }
        if (colorType == LineColor.Red) {
            for (int i = 0; i < LineRenderer.colorGradient.colorKeys.Length; i++){
                // A start alpha of 0 fades the line in from the source toward an opaque end.
                LineRenderer.startColor = new Color(255 / 255f, 69 / 255f, 69 / 255f, 0 / 255f);
                LineRenderer.endColor = new Color(186 / 255f, 86 / 255f, 86 / 255f, 255 / 255f);
                // JianTouMats index 1 is the red arrow material and index 0 the green one, so the
                // array needs two entries.
                ArrowMesh.material = JianTouMats[1];
            }
        }
        else if (colorType == LineColor.Green) {
            LineRenderer.startColor = new Color(69 / 255f, 255 / 255f, 69 / 255f, 0 / 255f);
            LineRenderer.endColor = new Color(86 / 255f, 186 / 255f, 91 / 255f, 255 / 255f);
            ArrowMesh.material = JianTouMats[0];
        }
        _colorType = colorType;
        // While the arrow is hidden, ChaObj is left alone; ArrowLogic shows it later when red.
        if (this.ArrowObj.activeSelf) {
            ChaObj.SetActive(colorType == LineColor.Red);
        }
    }
}
