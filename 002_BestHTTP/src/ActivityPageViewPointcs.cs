/*
 * Indicator dot for the carousel: RefreshUI shows the highlight object and NormalUI hides it, when
 * that object is assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class ActivityPageViewPointcs : MonoBehaviour
{
    public GameObject normal;
    public GameObject higjt;

    public void RefreshUI()
    {
        if(higjt)
        {
            higjt.SetActive(true);
        }
    }
    public void NormalUI()
    {
        if (higjt)
        {
            higjt.SetActive(false);
        }
    }
}
