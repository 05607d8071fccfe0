/*
 * On Define.PhoneType.iPhoneX only, shifts this object's local position once at Start by Value
 * along y for Bottom or along x for Left.
 */
using UnityEngine;
 

public class iPhoneXAdapter : PhoneAdapter
{
    public enum AnchorType
    {
        Left,
        Bottom
    }

    public AnchorType Type;
    public float Value;

    public override Define.PhoneType Phone
    {
        get { return Define.PhoneType.iPhoneX; }
    }

    protected override void OnExcute()
    {
        base.OnExcute();
        if (Type == AnchorType.Bottom)
        {
            // The offset is added, not set: Value 40 moves (100, 0, 0) to (100, 40, 0).
            this.transform.localPosition += new Vector3(0, Value, 0);
        }
        else
        {
            this.transform.localPosition += new Vector3(Value, 0, 0);
        }
    }
}
