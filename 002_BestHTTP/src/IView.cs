/*
 * View lifecycle: initialise, open, close, their completion steps, and a per-update tick.
 */
using UnityEngine;

public interface IView
{
    //初始化  在OnEnable（）之前调用
    void OnInit();

    //打开  在OnEnable（）中调用
    void OnOpen();

    void OnOpenComplete();

    void OnClose();

    void OnCloseComplete();

    void OnUpdate();
}
