/*
 * While the left mouse button is held, draws a two-point line from TestObj to the cursor, placed
 * at TestObj's depth. ArrowTo runs on the press frame, turns the line on and records that depth.
 * Later frames reuse the depth even if TestObj moves.
 */
using UnityEngine;

public class StraightLine : MonoBehaviour
{
    public LineRenderer LineTrail;
    Vector3 _vec3TargetScreenSpace;
    Vector3 _vec3TargetWorldSpace;
    Vector3 _vec3MouseScreenSpace;

    Vector3 _srcPos;

    public GameObject TestObj;
  

    public void ArrowTo()
    {
        _srcPos = TestObj.transform.position;
        LineTrail.enabled = true;

        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(_srcPos);
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
    }
    void Update()
    {
        // Press, hold and release are checked in that order, so the press frame only sets up and
        // the line is first drawn on the next frame.
        if (Input.GetMouseButtonDown(0))
        {
            ArrowTo();
        }
        else if (Input.GetMouseButton(0))
        {
            _srcPos = TestObj.transform.position;
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);

            LineTrail.positionCount = 2;
            LineTrail.SetPosition(0, _srcPos);
            LineTrail.SetPosition(1, _vec3TargetWorldSpace);
        }
        else if (Input.GetMouseButtonUp(0))
        {
           
        }

    }

}
