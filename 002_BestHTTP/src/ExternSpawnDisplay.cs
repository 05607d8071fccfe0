/*
 * Holds a serialized list of effect objects that are assigned in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExternSpawnDisplay : MonoBehaviour
{
    [HeaderAttribute("可召唤点亮起特效")]
    [SerializeField]
    public List<GameObject> Fxs;
}
