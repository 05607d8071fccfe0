/*
 * Keeps the registered gyro items and turns the device gyroscope on only while at least one item
 * is registered. Update passes the gyroscope to each item, in registration order, every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GyroManager:Singleton<GyroManager>
{
    private bool enable;

    private List<GyroItem> _itemList = new List<GyroItem>();

    public void Add(GyroItem gyroItem)
    {
        if (!_itemList.Contains(gyroItem))
        {
            _itemList.Add(gyroItem);
        }
        // Duplicates are ignored, and the flag is recomputed after every change, so removing the
        // last item switches the gyroscope off.
        Input.gyro.enabled = enable = _itemList.Count > 0;
    }

    public void Remove(GyroItem gyroItem)
    {
        if (_itemList.Contains(gyroItem))
        {
            _itemList.Remove(gyroItem);
        }
        Input.gyro.enabled = enable = _itemList.Count > 0;
    }

    public override void Update()
    {
        base.Update();
        if (enable)
        {
            _UpdateItems(Input.gyro);
        }	
    }

    private void _UpdateItems(Gyroscope gyro)
    {
        int count = _itemList.Count;
        for (int i = 0; i < count; i++)
        {
            _itemList[i].OnUpdate(gyro);
        }
    }
}
