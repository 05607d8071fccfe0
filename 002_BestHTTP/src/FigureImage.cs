/*
 * When enabled, looks up the figure config for the player's current skin and, if it is found, sets
 * this object's Image sprite to that figure's icon under Picture/Figure.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class FigureImage : MonoBehaviour
{
    private Image _image;

    private void OnEnable()
    {
        var figure = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin, false);
        if (figure != null)
        {
            if (_image == null)
                _image = gameObject.GetComponent<Image>();
            if (_image != null)
                _image.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + figure.ico);
        }
    }
}
