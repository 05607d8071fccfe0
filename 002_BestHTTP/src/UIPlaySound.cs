/*
 * Plays SoundName on the UI mixer group every time the pointer clicks this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPlaySound : MonoBehaviour, IPointerClickHandler
{
    public string SoundName = string.Empty;

    public void OnPointerClick(PointerEventData eventData)
    {
        Singleton<AudioManager>.Instance.PlaySound( AudioManager.MixerGroupType.UI, SoundName );
    }
}  
