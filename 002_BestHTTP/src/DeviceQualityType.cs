/*
 * Device quality tiers ordered from Medium at 0 up to Ultra at 3.
 */
using UnityEngine;
public enum DeviceQualityType
{
    Medium,
    High,
    VeryHigh,
    Ultra
}
