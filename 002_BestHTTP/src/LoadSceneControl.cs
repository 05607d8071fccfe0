/*
 * Switches scenes through two LoadSceneHelper components. If a scene is current, helper 1 unloads
 * it, and the end of that unload starts the load of the new scene on helper 0. Each finished load
 * bumps a counter, and when it reaches the number of loads started, the helpers and the busy flag
 * are cleared and the caller's callback runs. While a switch is running, Update combines the
 * progress of busy helpers into Percent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//加载关卡是协议，与mono无关，不应继续添加
public class LoadSceneControl : MonoBehaviour
{

    /// <summary>
    /// 0卸载关卡帮助类
    /// 1创建关卡帮助类
    /// </summary>
    public List<LoadSceneHelper> LoadSceneHelpers;
    /// <summary>
    /// 是否正在加载
    /// </summary>
    private bool _using = false;
    public float Percent;

    /// <summary>
    /// 当前场景的名字
    /// </summary>
    public string CurSceneName;
    /// <summary>
    /// 需要加载的场景名字
    /// </summary>
    private string _sceneName;
    /// <summary>
    /// 需要卸载场景的名字
    /// </summary>
    private string _unloadName;
    private System.Action _overCallback;
    private LoadSceneMode _mode;
    private bool _gc;

    private int _syncCount = 0;
    private int _curFinishCount = 0;
    private bool _wait = false;

    public bool Using { get { return _using; } }

    /// <summary>
    /// At least two helpers are required: the code uses index 0 to load and index 1 to unload.
    /// </summary>
    public void LoadSceneSync(string sceneName, LoadSceneMode mode, System.Action overCallback, string unloadName = "", bool wait = false, bool gc = true)
    {
        _sceneName = sceneName;
        _unloadName = unloadName;
        _mode = mode;
        _gc = gc;
        _wait = wait;

        Percent = 0;
        _syncCount = 0;
        _curFinishCount = 0;
        _overCallback = overCallback;
        _using = true;
        if (!string.IsNullOrEmpty(CurSceneName))
        {
            _unloadLastScene(_trigger);
        }
        else
        {
            _trigger(string.Empty);
        }
    }

    /// <summary>
    /// 卸载当前关卡
    /// </summary>
    private void _unloadLastScene(System.Action<string> unloadLastSceneCallback)
    {
        if (!string.IsNullOrEmpty(CurSceneName))
        {
            LoadSceneHelpers[1].SceneSync(CurSceneName, LoadSceneType.Unload, unloadLastSceneCallback, LoadSceneMode.Single);
        }
    }

    private void _trigger(string unloadName)
    {
        // Clearing helper 1's busy flag drops the finished unload from Update's progress sum, so
        // only the load is counted.
        LoadSceneHelpers[1].Using = false;
        if (!string.IsNullOrEmpty(_sceneName))
        {
            _syncCount++;
            LoadSceneHelpers[0].SceneSync(_sceneName, LoadSceneType.Load, LoadFinish, _mode, _wait, _gc);
        }
        else
        {
            _syncCount++;
            // With no scene to load, finishing happens at once, so CurSceneName becomes empty and
            // the callback runs inside this call.
            LoadFinish(string.Empty);
        }
    }

    private void LoadFinish(string sceneName)
    {
        // CurSceneName is the scene that the next LoadSceneSync unloads.
        CurSceneName = sceneName;
        _finish();
    }

    // 已经加载完成的场景数量，当达到同步加载的总数量时则加载结束
    private void _finish()
    {
        _curFinishCount++;
        if (_curFinishCount == _syncCount)
        {
            Percent = 1;
            System.Action callback = _overCallback;
            // Cleared before the callback runs, so the callback fires at most once per request.
            _overCallback = null;
            LoadSceneHelpers[0].Using = false;
            LoadSceneHelpers[1].Using = false;
            _using = false;
            if (callback != null)
            {
                callback();
            }
        }
    }

    void Update()
    {
        if (!_using)
        {
            return;
        }

        _temp = 0;

        // Only busy helpers count, and the sum is divided by the number of loads started rather
        // than by the number of helpers.
        for (int i = 0; i < LoadSceneHelpers.Count; i++)
        {
            if (LoadSceneHelpers[i].Using)
            {
                _temp += LoadSceneHelpers[i].Percent;
            }
        }
        // Before the first load starts _syncCount is 0, so Percent stays at 0.
        Percent = _syncCount > 0 ? _temp / _syncCount : 0;
    }

    private float _temp;
}
