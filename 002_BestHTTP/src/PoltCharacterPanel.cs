/*
 * Places pooled character models on the panel and animates them. Characters are keyed by name, so
 * drawing the same name again repositions and re-animates the existing model instead of spawning
 * another. The pool comes from PoltManager in OnLoad, and ClosePanel or CharacterOff return models
 * to it. Shake and TweenTo run tweens and still invoke the completion callback when the shake or
 * move cannot run.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PoltCharacterPanel : UISinglePanel {
    public GameObject Parent;
    private CharacterPool _characterPool;
    /// <summary>
    /// Maps each character name to its spawned model. Two draws with the same name share one model
    /// even if their ids differ.
    /// </summary>
    private Dictionary<string, CharacterBase> _characterDic = new Dictionary<string, CharacterBase>();
    protected Tweener shakeTweener;

    [Header("模型角度")]
    public Vector3 Angles = new Vector3(0, 180, 0);

    public override void OnLoad() {
        base.OnLoad();
        _characterPool = Singleton<PoltManager>.Instance.CharacterPool;
    }

    public override void Init() {
        base.Init();

        this.gameObject.SetActive(false);
    }

    public override void ClosePanel(bool forceInit = true) {
        base.ClosePanel(forceInit);
        // Every spawned model goes back to the pool before the dictionary is cleared.
        foreach (CharacterBase character in _characterDic.Values) {
            _characterPool.UnSpawn(character);
        }
        _characterDic.Clear();
    }

    public void Draw(PoltCharacterArg poltCharacterArg) {
        CharacterBase returnCharacter = null;
        if (!_characterDic.ContainsKey(poltCharacterArg.CharacterName)) {
            returnCharacter = PoltUtil.SpawnCharacter(_characterPool, poltCharacterArg.CharacterId, false);
            this._characterDic.Add(poltCharacterArg.CharacterName, returnCharacter);
        }
        else {
            returnCharacter = this._characterDic[poltCharacterArg.CharacterName];
        }

        // Parent, scale, position, root rotation and animation are applied on every Draw, for new
        // models and reused ones alike.
        returnCharacter.transform.SetParent(this.Parent.transform);
        returnCharacter.transform.localScale = poltCharacterArg.Scale;
        returnCharacter.transform.localPosition = poltCharacterArg.Pos;
        returnCharacter.RootTrans.localEulerAngles = Angles;
        returnCharacter.Animator.Play(poltCharacterArg.Ani);
    }

    public void CharacterOff(string characterName) {
        if (_characterDic.ContainsKey(characterName)) {
            _characterPool.UnSpawn(_characterDic[characterName]);
            _characterDic.Remove(characterName);
        }
    }

    public void Shake(float duration, float strength, TweenCallback onComplete = null) {
        // Any running shake is killed first, so shakes never stack.
        ShakeOff();
        if (this.gameObject.activeInHierarchy) {
            // The shake uses a vibrato of 30. When the panel is inactive, the callback is called
            // directly so the caller's sequence is not blocked.
            shakeTweener = this.transform.DOShakePosition(duration, strength, 30).OnComplete(onComplete);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }

    }

    public void ShakeOff() {
        if (shakeTweener != null && shakeTweener.IsActive()) {
            // Kill(false) stops the shake without completing it, so the killed shake's OnComplete
            // callback does not fire.
            shakeTweener.Kill(false);
        }
    }

    public void TweenTo(string modelStr, Vector2 pos, float time, TweenCallback onComplete = null) {
        if (_characterDic.ContainsKey(modelStr)) {
            // The target z is set to 0, and the move is in local space.
            var toPos = new Vector3(pos.x, pos.y, 0);
            this._characterDic[modelStr].transform.DOLocalMove(toPos, time).OnComplete(onComplete);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }
    }
}
