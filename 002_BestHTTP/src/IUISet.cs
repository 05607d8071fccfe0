/*
 * Sets a UI element from a single string.
 */
using UnityEngine;

public interface IUISet
{
    void Set(string str);
}
