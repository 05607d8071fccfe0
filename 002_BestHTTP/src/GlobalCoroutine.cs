/*
 * An empty UnitySingleton subclass that adds only a public parameterless constructor.
 */
using UnityEngine;

public class GlobalCoroutine : UnitySingleton<GlobalCoroutine> {
    public GlobalCoroutine() { }
}
