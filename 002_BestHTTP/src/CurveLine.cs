/*
 * Draws an upward-bowed curve, a quadratic Bézier, from this object to the mouse cursor while the
 * left button stays held after the object's collider is clicked. OnMouseDown runs as a coroutine
 * and recomputes the curve once per fixed step into the LineRenderer. OnMouseUp hides the line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurveLine : MonoBehaviour
{
    public LineRenderer LineRenderer;
    Vector3 _startPoint;
    Vector3 _midPoint;
    Vector3 _endPoint;
    Vector3 _vec3TargetScreenSpace;
    Vector3 _vec3TargetWorldSpace;
    Vector3 _vec3MouseScreenSpace;
    public int VertexCount = 100;

    IEnumerator OnMouseDown()
    {
        LineRenderer.enabled = true;

        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // Reusing the object's screen-space z puts the cursor on a plane at the object's distance
        // from the camera, so ScreenToWorldPoint gives a point at that depth.
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);


        _startPoint = transform.position;
        while (Input.GetMouseButton(0))
        {
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);

            _endPoint = _vec3TargetWorldSpace;

            // The control point sits halfway between the ends in x and z but 3 units above the
            // start; e.g. start (0,0,0) and end (4,0,2) give (2,3,1).
            _midPoint = new Vector3(
                (_startPoint.x + _endPoint.x) / 2,
                _startPoint.y + 3,
                (_startPoint.z + _endPoint.z) / 2);

            List<Vector3> pointList = new List<Vector3>();

            // Nested lerps evaluate the Bézier at each ratio, giving about VertexCount + 1 points,
            // depending on float rounding of the summed step.
            for (float ratio = 0; ratio <= 1; ratio += 1.0f / VertexCount)
            {
                var tangentLineVertex1 = Vector3.Lerp(_startPoint, _midPoint, ratio);
                var tangentLineVertex2 = Vector3.Lerp(_midPoint, _endPoint, ratio);
                var bezierPoint = Vector3.Lerp(tangentLineVertex1, tangentLineVertex2, ratio);
                pointList.Add(bezierPoint);
            }
            LineRenderer.positionCount = pointList.Count;
            LineRenderer.SetPositions(pointList.ToArray());

            // Releasing the button ends the loop, so the line stops updating.
            yield return new WaitForFixedUpdate();
        }
    }
    void OnMouseUp()
    {
        LineRenderer.enabled = false;
        _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        LineRenderer.SetPosition(0, transform.position);
    }
}
