/*
 * Handles one colour point. SetColor swaps its icon sprite and hides both effect objects, and the
 * two Play methods restart an effect only while the point is visible in the hierarchy.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardColorPointItem : MonoBehaviour
{

    public Image Icon; //颜色标记图片

    /// <summary>
    /// 色点改变特效
    /// </summary>
    [Header("色点改变特效")]
    public GameObject ChangeFxObj;
	
    /// <summary>
    /// 色点限制特效
    /// </summary>
    [Header("色点限制特效")]
    public GameObject LimitFxObj;

    public void SetColor(int color)
    {
        if (ChangeFxObj != null)
        {
            ChangeFxObj.SetActive(false);
        }
        if (LimitFxObj != null)
        {
            LimitFxObj.SetActive(false);
        }
        // The sprite name is built from the colour key, so 3 gives icon_color_3 in the
        // Atlas_CardBoard atlas.
        Icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", color));
    }

    /// <summary>
    /// 播放色点变化特效
    /// </summary>
    public void PlayChangeFx()
    {
        if (gameObject.activeInHierarchy)
        {
            RENMERIODebuger.LogALNOZO("播放色点变化特效");
            if (ChangeFxObj != null)
            {
                // Turning the object off and then on re-enables it even if it was already showing,
                // so anything that starts on enable runs again.
                ChangeFxObj.SetActive(false);
                ChangeFxObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 播放限制色点特效
    /// </summary>
    public void PlayLimitFx()
    {
        if (gameObject.activeInHierarchy)
        {
            RENMERIODebuger.LogALNOZO("播放限制色点特效");
            if (LimitFxObj != null)
            {
                LimitFxObj.SetActive(false);
                LimitFxObj.SetActive(true);
            }
        }
    }

}
