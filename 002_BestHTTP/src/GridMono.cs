/*
 * Component with no members; SceneMono keeps a serialized reference to it.
 */
using UnityEngine;

public class GridMono : MonoBehaviour
{
}
