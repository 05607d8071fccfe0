/*
 * Holds one float value on a game object, defaulting to zero.
 */
using UnityEngine;
using DG.Tweening;

public class FloatValueScript : MonoBehaviour
{
    public float Value = 0;
}
