/*
 * Performs one scene load or unload per SceneSync call as a coroutine. After a 0.7 second pause it
 * starts the Unity async operation with activation held back, reports progress in Percent and then
 * lets activation proceed. On completion it invokes the stored callback with the scene name. Loads
 * also make the scene active and can free unused assets and run a garbage collection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;


//加载关卡是协议，与mono无关，不应继续添加
public class LoadSceneHelper : MonoBehaviour
{
    private bool _using = false;

    public bool Using
    {
        get { return _using; }
        // Any assignment, true or false, clears the flag; only SceneSync sets it.
        set { _using = false; }
    }
    /// <summary>
    /// 异步对象
    /// </summary>
    private AsyncOperation _async;

    /// <summary>
    /// 加载的场景的名字
    /// </summary>
    private string _sceneName;

    /// <summary>
    /// 场景加载的方式
    /// </summary>
    private LoadSceneType _loadSceneType;

    /// <summary>
    /// 加载关卡结束要调用的委托
    /// </summary>
    private System.Action<string> _overCallback;

    /// <summary>
    /// 加载模式
    /// </summary>
    private LoadSceneMode _loadMode;

    private AssetBundle _ab;

    private bool _canLoad = false;
    private bool _gc = true;
    private bool _wait = false;
    private float _percent = 0;

    public void SceneSync(string sceneName, LoadSceneType loadSceneType, System.Action<string> overCallback, LoadSceneMode mode, bool wait = false, bool gc = true)
    {
        _timing = 0;
        _percent = 0;
        _sceneName = sceneName;
        _loadSceneType = loadSceneType;
        _overCallback = overCallback;
        _loadMode = mode;
        _using = true;
        _wait = wait;
        _gc = gc;
        StartCoroutine(_sceneSync());
    }

    public float Percent
    {
        get { return _percent; }
        set { _percent = value; }
    }

    IEnumerator _sceneSync()
    {
        _timing = 0;
        yield return new WaitForSeconds(0.7f);
        if (_loadSceneType == LoadSceneType.Load)
        {
            // The scene's asset bundle is loaded through the resource loader before the scene
            // itself is requested by name.
            _ab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadScene("Scene/" + _sceneName);
            _async = SceneManager.LoadSceneAsync(_sceneName, _loadMode);
            _async.allowSceneActivation = false;
        }
        else
        {
            try
            {
                _async = SceneManager.UnloadSceneAsync(_sceneName);
                _async.allowSceneActivation = false;
            }
            catch (System.Exception e)
            {
                RENMERIODebuger.LogError(e.ToString());
                // A failed unload still invokes the callback before ending the coroutine, so the
                // controller completes that request.
                _complete();
                yield break;
            }
        }
        while (!_async.isDone)
        {
            // Unity holds progress at 0.9 while activation is not allowed, so that point counts as
            // fully loaded. For example, progress 0.45 gives Percent 45, and 0.9 or more gives
            // 100.
            if (_async.progress < 0.9f)
            {
                _percent = _async.progress * 100;
            }
            else
            {
                _percent = 100;
            }
            if (_async.progress >= 0.9f)
            {
                // With wait set, activation is held until _timing reaches 5 seconds. _timing is
                // counted from the coroutine's start and includes the 0.7 second pause.
                if (_wait == false || _timing >= 5)
                {
                    _async.allowSceneActivation = true;
                }
            }
            yield return null;
        }
        _complete();
    }

    private float _timing = 0;
    void Update()
    {
        _timing += Time.deltaTime;
    }

    private void _complete()
    {
        // The callback runs before the scene is made active below.
        if (_overCallback != null)
        {
            _overCallback(_sceneName);
            _overCallback = null;
        }

        if (_loadSceneType == LoadSceneType.Load)
        {
            //设置活动场景
            _async.allowSceneActivation = true;
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneName));
            _async = null;
            if (_gc)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }
    }
}
