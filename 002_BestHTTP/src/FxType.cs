/*
 * Effect kinds starting at 1, so Bullet is 2 and zero matches none.
 */
using UnityEngine;

public enum FxType
{
    Normal = 1,
    Bullet,
}
