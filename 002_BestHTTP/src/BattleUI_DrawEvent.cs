/*
 * Replays a card-draw Animation for one BattleCardItem and forwards its flip and end events to the
 * BattleCardsPanel given to Init, which must run before either event fires; each PlayDraw call
 * replaces the remembered item.
 */
using UnityEngine;

public class BattleUI_DrawEvent : MonoBehaviour
{
    public Animation Animation;
    BattleCardsPanel _manager;

    BattleCardItem _item;


    public void Init(BattleCardsPanel manager)
    {
        _manager = manager;
    }

    public void PlayDraw(BattleCardItem item)
    {
        _item = item;
        Animation.gameObject.SetActive(false);
        Animation.gameObject.SetActive(true);
        Animation.Play();
    }

    public void OnFilpCard()
    {
        _manager.OnFlipCard(_item);
    }
    public void OnDrawEnd()
    {
        _manager.OnDrawEnd(_item);
        Animation.gameObject.SetActive(false);
    }
}
