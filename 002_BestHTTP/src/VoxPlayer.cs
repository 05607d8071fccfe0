/*
 * Plays the named clip on the Vox mixer group each time this object is enabled, skipping an empty
 * name.
 */
using UnityEngine;

public class VoxPlayer : MonoBehaviour
{          
    public string MusicName;
    
    void OnEnable()
    {
		if (!string.IsNullOrEmpty(MusicName))
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, MusicName);
        }
    } 
}
