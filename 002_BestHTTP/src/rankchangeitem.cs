/*
 * Turns the effect object at the given index of upfxObj on or off; the index must be inside the
 * array.
 */
using UnityEngine;

public class RankChangeItem : MonoBehaviour {

    public GameObject[] upfxObj;

   
    public RankChangeItem()
    { }

    public void PlayFx(int index)
    {
        upfxObj[index].gameObject.SetActive(true);
    }

    public void StopFx(int index)
    {
        upfxObj[index].gameObject.SetActive(false);
    }

		
}
