/*
 * Runs OnExcute once at Start only when GameConfig's PhoneType equals Phone, which subclasses
 * override to pick their model.
 */
using UnityEngine;

public abstract class PhoneAdapter : MonoBehaviour
{
    private readonly Define.PhoneType _phone;

    public virtual Define.PhoneType Phone
    {
        get { return _phone; }
    }

    void Start()
    {
        if (_CheckModel()) {
            OnExcute();
        }
    }

    protected virtual void OnExcute()
    {
    }

    private bool _CheckModel()
    {
        return GameConfig.Instance.PhoneType == Phone;
    }
}
