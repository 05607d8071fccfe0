using UnityEngine;

public class SfxPlaySound : MonoBehaviour
{
    [Header("音效名")]
    public string SoundName = string.Empty;

	[Header("循环次数,无限循环填 -1")]
	public int LoopCount = 1;

	[Header("延迟时间")]
	public float Delay = 0;

	private AudioObject _audioObj = null;
	private int key = -1;

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(SoundName))
        {
			// A positive delay schedules the sound; key stays >= 0 until it fires so OnDisable can
			// cancel it.
			if (Delay > 0)
			{
				key = TimerManager.Instance.Excute(Delay, _PlaySound);
			}
			else
			{
				_PlaySound();
			}
        }
        else
        {
            RENMERIODebuger.LogError(string.Format("物体:{0},音效名为空", gameObject.name));            
        }
    }

	private void _PlaySound()
	{
		Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Se, SoundName, LoopCount, 1f,  OnStart, OnFinish );
		key = -1;
	}

    void OnDisable()
    {
		// A pending delayed sound is cancelled instead of played; a zero-length fade-out stops a
		// playing one at once.
		if (key >= 0)
		{
			TimerManager.Instance.Stop(key);
			key = -1;
		}
		else if( _audioObj != null && _audioObj.IsPlaying )
        {
            _audioObj.FadeOut(0f);
        }
    }

	private void OnStart( AudioObject audioObj )
	{
		// The load callback can arrive after this object was disabled; the handle is kept only
		// while active so OnDisable can still stop it, otherwise the sound is stopped at once.
		if(gameObject.activeInHierarchy)
		{
			this._audioObj = audioObj;
		}
		else if(audioObj != null)
		{
			audioObj.FadeOut(0f);
		}
	}

	private void OnFinish()
	{
		_audioObj = null;
	}
}
