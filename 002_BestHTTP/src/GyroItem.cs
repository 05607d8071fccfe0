/*
 * Base class for components that read the gyroscope. Each instance registers with GyroManager on
 * Awake and unregisters on OnDestroy, and the first OnUpdate call runs OnInit once; overrides of
 * OnUpdate must call the base to keep that.
 */
using UnityEngine;

public abstract class GyroItem : MonoBehaviour
{
    private bool _init;

    protected virtual void Awake()
    {
        Singleton<GyroManager>.Instance.Add(this);
    }

    protected virtual void OnDestroy()
    {
        Singleton<GyroManager>.Instance.Remove(this);
    }

    protected virtual void OnInit(Gyroscope gyro)
    {

    }

    public virtual void OnUpdate(Gyroscope gyro)
    {
        if (!_init)
        {
            OnInit(gyro);
            _init = true;
        }      
    }
}
