/*
 * Starts the named music through AudioManager each time this object is enabled, skipping an empty
 * name.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{          
    public string MusicName;
    
    void OnEnable()
    {
        if (!string.IsNullOrEmpty(MusicName))
        {
            Singleton<AudioManager>.Instance.PlayMusic(MusicName);
        }
    } 
}
