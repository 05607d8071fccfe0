/*
 * A view that can also be paused and resumed.
 */
using UnityEngine;

public interface IWindow : IView
{
    void OnPause();

    void OnResume();
}
