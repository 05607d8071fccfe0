/*
 * Shared base for an audio channel: it loads a clip by mixer-group type and name, leaves the
 * subclass to decide how to play it, and keeps the channel volume on every active pooled
 * AudioObject. Play loads the clip asynchronously, then calls PlayClip with the mixer group for
 * that type and reports the spawned object to onStart. Subclasses use SpawnObject to take an
 * object from this instance's pool.
 */
using UnityEngine;
using UnityEngine.Audio;   
using System;

public abstract class BaseAudio
{
    protected const string  AUDIO_OBJECT = "AudioObject";
    protected const float  FADE_TIME = 1f;        // 默认淡入淡出时间是1秒

    /// <summary>
    /// Each channel instance has its own pool, and all its objects share the single key
    /// AUDIO_OBJECT.
    /// </summary>
    protected AudioPool _audioPool = new AudioPool();     

    float _volume;

    public float Volume
    {
        get { return _volume; }
        set
        {
            _volume = value;
            // Setting Volume pushes the new value to every active object of this pool as its base
            // volume; objects spawned later receive Volume through the AudioModel built in
            // PlayClip.
            if (_audioPool.M_ActiveDic.ContainsKey(AUDIO_OBJECT))
            {
                foreach (var _dic in _audioPool.M_ActiveDic[AUDIO_OBJECT])
                {
                    AudioObject ao = _dic as AudioObject;
                    if (ao != null)
                    {
                        ao.SetVolume(_volume);
                    }
                }
            }
        }
    }

    public void Play(AudioManager.MixerGroupType type, string name, float volume)
    {
        // A loop count of -1 is not positive, so AudioObject.OnInit does not set up its loop
        // counter.
        Play(type, name, -1, volume, null, null);
    }

    public void Play(AudioManager.MixerGroupType type, string name, int loopCount, float volume, Action<AudioObject> onStart, Action onFinish)
    {
        _GetAudioClip(type, name, (AudioClip ac) =>           // 加载音频文件
        {
            // If loading yields no clip, nothing is spawned and onStart is not called.
            if (ac != null)
            {
                AudioObject ao = PlayClip(ac, _GetAudioMixerGroup(type), loopCount, volume, onFinish);    // 播放音频
                if (onStart != null)
                {
                    onStart(ao);                            
                }
            }
        });
    }

	protected abstract AudioObject PlayClip(AudioClip audioClip, AudioMixerGroup mixerGroup, int loopCount, float volume, Action onFinish);

    protected AudioObject SpawnObject(AudioModel model)
    {
        AudioObject ao = _audioPool.Spawn(AUDIO_OBJECT) as AudioObject;
        ao.OnInit(_audioPool, model);
        // OnInit runs before reparenting, and local scale and position are reset so the object
        // sits at the parent's origin.
        ao.transform.SetParent(model.Parent);
        ao.transform.localScale = Vector3.one;
        ao.transform.localPosition = Vector3.zero;     
        return ao;
    }

    protected void _GetAudioClip(AudioManager.MixerGroupType type, string name, Action<AudioClip> callback)
    {
        // For example, type Sfx and name "hit" give "Audio/Sfx/hit"; Music loads with the .mp3
        // extension and every other type with .ogg.
        string audioPath = string.Format("Audio/{0}/{1}", type, name);
        Singleton<ResourcesManager>.Instance.ResourceLoader.LoadAudio(name, audioPath, type == AudioManager.MixerGroupType.Music ? ".mp3" : ".ogg", callback);
    }

    protected AudioMixerGroup _GetAudioMixerGroup(AudioManager.MixerGroupType type)
    {
        AudioMixerGroup mixerGroup = null;
        if (type == AudioManager.MixerGroupType.Music)
        {
            mixerGroup = UnitySingleton<AudioRoot>.Instance.m_MusicGroup;
        }
        else if (type == AudioManager.MixerGroupType.Sfx)
        {
            mixerGroup = UnitySingleton<AudioRoot>.Instance.m_SfxGroup;
        }
		else if (type == AudioManager.MixerGroupType.Se)
		{
			mixerGroup = UnitySingleton<AudioRoot>.Instance.m_SeGroup;
		}
		else if(type == AudioManager.MixerGroupType.Vox)
		{
			mixerGroup = UnitySingleton<AudioRoot>.Instance.m_VoxGroup;
		}
		else if (type == AudioManager.MixerGroupType.UI)
		{
			mixerGroup = UnitySingleton<AudioRoot>.Instance.m_UIGroup;
		}

        // A type not matched above returns null, which leaves the source routed to no mixer group.
        return mixerGroup;
    }
} 
