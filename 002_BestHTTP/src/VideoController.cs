/*
 * Plays a video only the first time: the first Play starts the clip and sets a PlayerPrefs flag,
 * later calls go straight to the finish callback, and Update ends playback when elapsed time
 * reaches the clip length or the left mouse button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{
    public VideoPlayer VideoPlayer;
    private double _time;
    private bool _playing;
    private float _playTiming;

    private Action _overCallback;

    public void Play(Action overCallback)
    {
        _overCallback = overCallback;
        if (PlayerPrefs.GetInt("Video_CG", 0) != 0)
        {
            End();
            return;
        }
        
        VideoPlayer.Play();
        _time = VideoPlayer.clip.length;
        _playing = true;
        PlayerPrefs.SetInt("Video_CG", 1);
    }

    void Update()
    {
        if (_playing)
        {
            // Uses scaled deltaTime, so a zero timeScale stops the count.
            _playTiming += Time.deltaTime;
        }

        if (_playing && _playTiming >= _time)
        {
            End();
        }

        if (_playing && Input.GetMouseButtonDown(0))
        {
            End();
        }
    }

    private void End()
    {
        _playing = false;
        Debug.LogError("22222222");
        if (_overCallback != null)
        {
            _overCallback();
        }
        PlayerPrefs.SetInt("Video_CG", 1);
    }
}
