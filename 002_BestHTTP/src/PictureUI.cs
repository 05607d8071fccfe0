/*
 * Shows queued pictures one at a time, each scaling in as a popup. Paths arrive through a
 * Messenger message and go into _paths. _playLogic starts the next one only when no scale-in tween
 * is running (_canNext) and nothing is on screen (_curPath empty). Invoke_Close hides the current
 * picture, broadcasts its path as finished and moves on to the next queued path.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PictureUI : BaseUI {

    public RectTransform TransRoot;
    private string _curPath;
    public Image Pic;
    public DOTweenAnimation Anim;

    /// <summary>
    /// This is false while the scale-in tween runs. Both the next picture and closing wait until it
    /// is true again.
    /// </summary>
    private bool _canNext;

    /// <summary>
    /// Holds the pending sprite paths in arrival order. A path is removed as soon as Play takes it.
    /// </summary>
    private List<string> _paths = new List<string>();

    public override void AddListener() {
        base.AddListener();
        Messenger.AddListener<string>(MSG_UI.MSG_UI_PLAY_PICTURE_UI.ToString(), Insert);
    }

    public override void ReleaseListner() {
        base.ReleaseListner();
        Messenger.RemoveListener<string>(MSG_UI.MSG_UI_PLAY_PICTURE_UI.ToString(), Insert);
    }

    public override void Init() {
        base.Init();
        _canNext = true;
        _paths.Clear();
        _curPath = string.Empty;
        this.TransRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// A path already waiting is not queued twice. The picture on screen has already left the
    /// queue, so its path can be queued again.
    /// </summary>
    public void Insert(string path) {
        if (!_paths.Contains(path)) {
            _paths.Add(path);
        }

        _playLogic();
    }

    public void Play(string spritePath) {
        Sprite loadSpr = null;
        loadSpr = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(ToolUtils.GetFullPathByLanguage(spritePath));
        // The path leaves the queue even if the sprite fails to load. In that case nothing is
        // shown and _curPath stays empty.
        _paths.Remove(spritePath);
        if (loadSpr != null) {
            this._curPath = spritePath;
            Pic.sprite = loadSpr;
            Pic.SetNativeSize();
            Pic.transform.localScale = Vector3.zero;
            this.TransRoot.gameObject.SetActive(true);

            // Any running tween on the picture is killed before the new 0.25 s scale from 0 to 1
            // with OutBack ease starts. PlayOver runs when it completes.
            Pic.transform.DOKill();
            Pic.transform.localScale = Vector3.zero;
            Pic.transform.DOScale(Vector3.one, 0.25f).OnComplete(PlayOver).SetEase(Ease.OutBack);

            _canNext = false;
        }
    }

    private string SpriteByLanguage(string path) {
        var str = path.Split('/');
        return string.Format("{0}/{1}//{2}", str[0], str[1], str[2]);
    }

    public void PlayOver() {
        _canNext = true;
    }

    /// <summary>
    /// Plays the queue head only when no tween is running and no picture is displayed. Otherwise
    /// the queue waits for Invoke_Close.
    /// </summary>
    private void _playLogic() {
        if (!_canNext) {
            return;
        }

        if (!string.IsNullOrEmpty(_curPath)) {
            return;
        }

        if (_paths.Count > 0) {
            Play(_paths[0]);
            return;
        }


    }

    public override void Invoke_Close() {
        // Closing is ignored until the scale-in finishes.
        if (!_canNext) {
            return;
        }
        if (Pic.sprite != null) {
            Resources.UnloadAsset(Pic.sprite);
        }
        TransRoot.gameObject.SetActive(false);
        // Listeners receive the path of the picture that just closed, before the next one is taken
        // from the queue.
        Messenger.Broadcast<string>(MSG_UI.MSG_UI_ON_PLAY_PICTURE_UI.ToString(), _curPath);
        _curPath = string.Empty;
        _playLogic();
    }
}
