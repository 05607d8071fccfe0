/*
 * Manager lifecycle: initialise, remove, and a per-update tick.
 */
using UnityEngine;

public interface IManager
{
    void OnInit();
    void OnRemove();
    void OnUpdate();
}
