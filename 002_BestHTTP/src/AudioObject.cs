/*
 * Wraps one pooled AudioSource so it can play a clip, optionally repeat it a set number of times,
 * and fade in or out. Awake builds an AudioLoop and an AudioFader whose callbacks point back into
 * this class, and Update drives both each frame. The expected order is spawn, OnInit, Play, then
 * an optional fade. When a loop run or a fade-out finishes, _UnSpawn returns the object to the
 * pool and then fires the model's finish callback once.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[RequireComponent(typeof(AudioSource))]
public class AudioObject : MonoBehaviour, IPoolObject
{
    private AudioSource   _audioSource;
    private AudioLoop     _audioLoop;
    private AudioFader    _audioFader;

    private PoolBase         _audioPool;

    private float          _baseVolume;
    private float          _volumeScale;
    private bool           _isFadeOut;
    private Action         _onFinish; 
    
    /// <summary>
    /// Reports whether the GameObject is active, not whether the AudioSource is sounding. OnUnSpawn
    /// deactivates the object, so this turns false once it is back in the pool.
    /// </summary>
    public bool IsPlaying
    {
        get { return gameObject.activeInHierarchy; }
    }

    /// <summary>
    /// The effective volume is the product of the two model values, e.g. a base of 0.8 and a scale
    /// of 0.5 give 0.4.
    /// </summary>
    public float GetVolume()
    {
        return _baseVolume * _volumeScale;
    }

    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();

        _audioLoop = new AudioLoop(LoopFinish);

        _audioFader = new AudioFader(UpdateVolume, FadeFinish);
    }

    void Update()
    {
        if (_audioLoop == null)
        {
            return;
        } 

        if (_audioLoop.IsEnable)    
        {
            _audioLoop.OnUpdate(Time.deltaTime);       
        }

        if (_audioFader.IsEnable)
        {
            _audioFader.OnUpdate();
        }
    }
   
    public void OnInit(PoolBase pool, AudioModel model)
    {
        _audioPool = pool;

        _baseVolume = model.Volume;
        _volumeScale = model.VolumeScale;
        _onFinish = model.OnFinishCallback;
        if (_audioSource != null)
        {
            _audioSource.clip = model.Clip;
            _audioSource.loop = model.Loop;
            // 播放时长大于0，设定时长播放
            if (model.LoopCount > 0)           
            {
                // Only a positive LoopCount passes the clip length to the loop counter. Zero or
                // negative counts, such as the -1 that the short BaseAudio.Play passes, leave
                // SetData uncalled.
                _audioLoop.SetData(model.LoopCount, model.Clip.length);
            }
        }
    }

    public void SetAudioMixerGroup(AudioMixerGroup mixerGroup)
    {
        _audioSource.outputAudioMixerGroup = mixerGroup;
    }

    public void SetVolume(float _volume)
    {
        _baseVolume = _volume;

        // While a fade is running, the new value is not written straight to the source; the fader
        // is advanced instead.
        if (_audioFader.IsEnable)
        {
            _audioFader.OnUpdate();
        }
        else
        {
            UpdateVolume(GetVolume());
        }
    }

    void UpdateVolume(float val)
    {
        if (_audioSource != null)
        {
            _audioSource.volume = val;   
        }
    }

    public void Play()
    {
        if (_audioSource != null && _audioSource.clip != null)
        {
            _audioSource.volume = GetVolume();
            _audioSource.Play();
        }  
    }

    // 淡入
    public void FadeIn(float fadeInLength)
    {
        _audioFader.Fade(0, GetVolume(), fadeInLength);
        // Clearing the flag makes FadeFinish keep the object alive when this fade ends.
        _isFadeOut = false;
    }

    // 淡出
    public void FadeOut(float fadeOutLength)
    {
        _audioFader.Fade(GetVolume(), 0, fadeOutLength);
        // Marking a fade-out makes FadeFinish return the object to the pool once the fader reaches
        // zero.
        _isFadeOut = true;
    }

    void FadeFinish()
    {
        if (_isFadeOut)
        {
            _UnSpawn();
        } 
    }

    void LoopFinish()         
    {
        _UnSpawn();
    }

    private void _UnSpawn()
    {
        // The callback is cleared before it is called so a pooled object reused later never fires a
        // previous owner's callback.
        _audioPool.UnSpawn(this);
        Action onFinish = _onFinish;
        _onFinish = null;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    #region 实现IPoolObject接口

    public POOLOBJ_TYPE PoolType { get; set; }
 
    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        if (_audioSource != null)
        {
            // Dropping the clip and mixer group on return keeps the next user from inheriting
            // them; OnInit and SetAudioMixerGroup set them again on reuse.
            _audioSource.clip = null;
            SetAudioMixerGroup(null); 
            gameObject.SetActive(false);
        } 
    }

    public void OnClear()
    {

    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }
 
    public void OnTouch(uint playerId)
    {

    }

    public void OnClick(uint playerId)
    {

    }

    public void OnHold(uint playerId)
    {

    }

    /// <summary>
    /// This explicit interface property maps the pool's name onto the GameObject's name, which
    /// AudioPool sets to the pool key.
    /// </summary>
    string IPoolObject.name
    {
        get { return name; }
        set { name = value; }
    }

    #endregion
} 
