/*
 * Drives the material look of one character's skinned meshes. OnLoad caches, per renderer, the
 * original _Color and each material's shader, adds a SetMaterialValueLogic per renderer and loads
 * the dissolve assets. Later effects index into those caches by renderer order. The effects are
 * outline setup, a dissolve on death, a timed colour flash, a prioritised colour tween for scene
 * changes and a gray stone toggle. ChangeShader and ResetShader pair through the _reset flag, and
 * the colour effects work relative to the cached original colours.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterShaderBase
{
    /// <summary>
    /// Collected once in OnLoad, including inactive children; the other per-renderer lists use the
    /// same order.
    /// </summary>
    SkinnedMeshRenderer[] _skins;

    /// <summary>
    /// Original shader for each material slot, keyed by renderer, used by ResetShader.
    /// </summary>
    private Dictionary<SkinnedMeshRenderer, List<Shader>> _oldShaders = new Dictionary<SkinnedMeshRenderer, List<Shader>>();

    Shader _dieShader;

    Texture _dieTex;

    CharacterBase _character;

    System.Action _overCallback;

    System.Action _halfCallback;

    bool _outline;

    private bool _load;

    Color _outlineColor;

    float _outlineValue;

    /// <summary>
    /// Timer id for the half-way death callback; 0 means none is pending.
    /// </summary>
    int _halfCallbackCallIndex;

    private int _changeColorMutiplyCount;

    private float _changeColorMutiplyDuration;

    private int _changeColorMutiplyIndex;

    private float _changeColorMutiplyValue;

    private List<SetMaterialValueLogic> _setValueLogics = new List<SetMaterialValueLogic>();

    int _timerIndex;

    public CharacterShaderBase()
    {
    }

    /// <summary>
    /// False only while a swapped shader is in place.
    /// </summary>
    private bool _reset = true;

    private List<Color> _oldColors = new List<Color>();

    /// <summary>
    /// Marks the instance as loaded, so a later OnLoad only rebinds the character and callbacks. It
    /// also restores any swapped shader, clears the gray effect and resets the flash counters.
    /// </summary>
    public void Init()
    {
        _load = true;
        ResetShader();
        ChangeStone(false);
        _changeColorMutiplyCount = 0;
        _changeColorMutiplyIndex = 0;
    }

    public void OnLoad(CharacterBase character, System.Action halfOverCallback, System.Action overCallback)
    {
        _character = character;
        _overCallback = overCallback;
        _halfCallback = halfOverCallback;
        // The character and callbacks are updated on every call, but renderer caching runs only
        // once.
        if (_load)
        {
            return;
        }
        _load = true;
        _skins = character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (_skins != null)
        {
            for (int i = 0; i < _skins.Length; i++)
            {
                // Reads _Color from each renderer's first material; _oldColors[i] pairs with
                // _skins[i].
                _oldColors.Add(_skins[i].material.GetColor("_Color"));
            }
        }
        _oldShaders.Clear();
        _setValueLogics.Clear();
        for (int i = 0; i < _skins.Length; i++)
        {
            _oldShaders.Add(_skins[i], new List<Shader>());
            for (int j = 0; j < _skins[i].materials.Length; j++)
            {
                _oldShaders[_skins[i]].Add(_skins[i].materials[j].shader);
            }
            _setValueLogics.Add(_skins[i].gameObject.AddComponent<SetMaterialValueLogic>());
        }
        // The dissolve shader and texture are loaded by path under the Shaders resource folder.
        _dieShader = Resources.Load(ResourceType.Shaders.ToString() + "/DeadDissolve", typeof(Shader)) as Shader;
        _dieTex = Resources.Load(ResourceType.Shaders.ToString() + "/DissolveTexture", typeof(Texture)) as Texture;
        _reset = true;
        HandleOutline();
    }

    public void HandleOutline(bool force = false)
    {
        // Applies once unless forced, and _outline is set only when renderers exist.
        if (!_outline || force)
        {
            if (_skins != null)
            {
                // Outline width is 0 outside battle and for stone monsters. In battle the width
                // comes from config, and the colour depends on whether the character belongs to
                // the local player.
                if (Singleton<BattleManager>.Instance == null || !Singleton<BattleManager>.Instance.IsEnterBattle || _character.CharacterUtilData.CharacterType == CharacterType.StoneMonster)
                {
                    _outlineValue = 0f;
                }
                else
                {
                    _outlineValue = GameConfig.Instance.BattleCharacterValue.OutlineValue;
                    if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.IsEnterBattle &&  _character.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                    {
                        _outlineColor = GameConfig.Instance.BattleCharacterValue.OutlineColorSelf;
                    }
                    else
                    {
                        _outlineColor = GameConfig.Instance.BattleCharacterValue.OutlineColorOppo;
                    }
                }
                for (int i = 0; i < _skins.Length; i++)
                {
                    for (int j = 0; j < _skins[i].materials.Length; j++)
                    {
                        // Only materials that expose the property are touched, so shaders without
                        // an outline are left alone.
                        if (_skins[i].materials[j].HasProperty("_OutlineColor"))
                        {
                            _skins[i].materials[j].SetColor("_OutlineColor", _outlineColor);
                        }
                        if (_skins[i].materials[j].HasProperty("_Outline"))
                        {
                            _skins[i].materials[j].SetFloat("_Outline", _outlineValue);
                        }
                    }
                }
                _outline = true;
            }
        }
    }

    public void OnDie()
    {
        // Every material switches to the dissolve shader and texture before the animation starts.
        ChangeShader(_dieShader, "_DissolveTex", _dieTex);
        for (int i = 0; i < _setValueLogics.Count; i++)
        {
            // Only the first renderer's animation carries the over callback and schedules the half
            // callback 0.25 seconds later, so each fires once whatever the renderer count.
            if (i == 0)
            {
                _setValueLogics[i].SetMaterialFloatValue("_Amount", 0f, 1f, 1f, _overCallback, true);
                _halfCallbackCallIndex = TimerManager.Instance.Excute(0.25f, _halfCallback);
            }
            else
            {
                _setValueLogics[i].SetMaterialFloatValue("_Amount", 0f, 1f, 1f, null, true);
            }
        }

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Sfx, "UISfx_rongjiexiaoshi", 1, 1f, null, null);
    }

    /// <summary>
    /// Runs the over callback at most once and cancels a pending half callback.
    /// </summary>
    private void OverCallback()
    {
        if (_overCallback != null)
        {
            _overCallback();
            _overCallback = null;
        }
        if (_halfCallbackCallIndex != 0)
        {
            TimerManager.Instance.Stop(_halfCallbackCallIndex);
            _halfCallbackCallIndex = 0;
        }
    }

    void OnDestroy()
    {
        if (_halfCallbackCallIndex != 0)
        {
            TimerManager.Instance.Stop(_halfCallbackCallIndex);
            _halfCallbackCallIndex = 0;
        }
    }

    public void ChangeShader(Shader shader, string propertyesTexName, Texture propertyesTex)
    {
        for (int i = 0; i < _skins.Length; i++)
        {
            for (int j = 0; j < _skins[i].materials.Length; j++)
            {
                _skins[i].materials[j].shader = shader;
                // A null or empty property name swaps the shader without setting a texture.
                if (!string.IsNullOrEmpty(propertyesTexName))
                {
                    _skins[i].materials[j].SetTexture(propertyesTexName, propertyesTex);
                }
            }
        }
        // Clearing _reset arms ResetShader to restore the cached shaders.
        _reset = false;
    }

    public void ResetShader()
    {
        if (_reset)
        {
            return;
        }
        _reset = true;
        for (int i = 0; i < _skins.Length; i++)
        {
            for (int j = 0; j < _skins[i].materials.Length; j++)
            {
                // Restores by slot index, so the material count must match what OnLoad saw.
                _skins[i].materials[j].shader = _oldShaders[_skins[i]][j];
            }
        }
    }

    /// <summary>
    /// Flashes count times between the tint and the original colour, each half lasting duration.
    /// For count 2 the sequence is tinted, original, tinted, original, then stop, taking 4 times
    /// duration. The count is checked only after the first cycle, so a count of 0 or 1 still
    /// flashes once.
    /// </summary>
    public void ChangeColorMutiply(float value, float duration, int count)
    {
        _changeColorMutiplyValue = value;
        _changeColorMutiplyDuration = duration;
        _changeColorMutiplyCount = count;
        _changeColorMutiplyIndex = 0;
        _changeColorMutiplyFunc(value, _changeColorMutiplyDuration, _changeColorMutiplyCallback2);
    }
    
    private void _changeColorMutiplyCallback()
    {
        if (_changeColorMutiplyIndex >= _changeColorMutiplyCount)
        {
            return;
        }
        _changeColorMutiplyFunc(_changeColorMutiplyValue, _changeColorMutiplyDuration, _changeColorMutiplyCallback2);
    }

    private void _changeColorMutiplyCallback2()
    {
        // A tinted half has finished: count it, then show the original colour for one duration.
        _changeColorMutiplyIndex++;
        _changeColorMutiplyFunc(1f, _changeColorMutiplyDuration, _changeColorMutiplyCallback);
    }
    
    private void _changeColorMutiplyFunc(float value, float duration = 1f, System.Action callback = null)
    {
        for (int i = 0; i < _skins.Length; i++)
        {
            // The tint multiplies the cached original colour, so value 0.5 halves every channel
            // and value 1 leaves it unchanged.
            _skins[i].material.SetColor("_Color", _oldColors[i] * value);
        }
        // After duration the colour is restored and the next step is chained; only the latest
        // timer id is kept.
        _timerIndex = TimerManager.Instance.Excute(duration, () =>
        {
            for (int i = 0; i < _skins.Length; i++)
            {
                _skins[i].material.SetColor("_Color", _oldColors[i]);
            }
            if (callback != null)
            {
                callback();
                callback = null;
            }
        });
    }

    private int _curChangeLevel;
    private float _changeSceneChangeTime;
    private float _changeSceneLastTime;
    private bool _needRewind;
    private List<Color> _changeSceneStartColors = new List<Color>();
    private List<Color> _changeSceneEndColors = new List<Color>();
    private int _lastOverCallIndex;

    public void ChangeSceneColor(Color startColor, Color endColor, float changeTime, float lastTime, int level = 0, bool needRewind = false)
    {
        // Requests with a lower level than the running effect are ignored, and equal or higher
        // levels replace it. While level 2 runs, a level 1 call does nothing until the level is
        // reset to 0.
        if (_curChangeLevel > level)
        {
            return;
        }
        // Cancels a pending hold left by an earlier non-rewinding effect.
        if (_lastOverCallIndex != 0)
        {
            TimerManager.Instance.Stop(_lastOverCallIndex);
            _lastOverCallIndex = 0;
        }
        _curChangeLevel = level;
        _changeSceneStartColors.Clear();
        _changeSceneEndColors.Clear();
        for (int i = 0; i < _oldColors.Count; i++)
        {
            // Targets are the original colour multiplied channel by channel, so white keeps the
            // original and black gives black.
            _changeSceneStartColors.Add(_oldColors[i] * startColor);
            _changeSceneEndColors.Add(_oldColors[i] * endColor);
        }
        _needRewind = needRewind;
        _changeSceneChangeTime = changeTime;
        _changeSceneLastTime = lastTime;
        for (int i = 0; i < _skins.Length; i++)
        {
            // Only the first renderer's tween continues the sequence, so completion triggers one
            // callback.
            if (i == 0)
            {
                _skins[i].material.DOKill();
                _skins[i].material.DOColor(_changeSceneEndColors[i], "_Color", changeTime).OnComplete(_changeSceneColor1Callback);
            }
            else
            {
                _skins[i].material.DOKill();
                _skins[i].material.DOColor(_changeSceneEndColors[i], "_Color", changeTime);
            }
        }
    }

    private void _changeSceneColor1Callback()
    {
        // Without rewind, the colour stays at the end colour and only the level is released after
        // lastTime.
        if (!_needRewind)
        {
            _lastOverCallIndex = TimerManager.Instance.Excute(_changeSceneLastTime, _changeSceneColor2Callback);
            return;
        }
        for (int i = 0; i < _skins.Length; i++)
        {
            if (i == 0)
            {
                // With rewind, the colours return to the start colour after a lastTime delay, and
                // then the level is released.
                _skins[i].material.DOColor(_changeSceneStartColors[i], "_Color", _changeSceneChangeTime).SetDelay(_changeSceneLastTime).OnComplete(_changeSceneColor2Callback);
            }
            else
            {
                _skins[i].material.DOColor(_changeSceneStartColors[i], "_Color", _changeSceneChangeTime).SetDelay(_changeSceneLastTime);
            }
        }
    }

    private void _changeSceneColor2Callback()
    {
        // Level 0 lets any later request through.
        _curChangeLevel = 0;
        _resetChangeScene();
    }

    private void _resetChangeScene()
    {
    }
    
    public void ChangeStone(bool enable)
    {
        for (int i = 0; i < _skins.Length; i++)
        {
            // Sets _Gray to 1 or 0 on each renderer's first material only.
            _skins[i].material.SetFloat("_Gray", enable ? 1 : 0);
        }
    }
}
