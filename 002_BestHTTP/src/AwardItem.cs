/*
 * Reward icon that tells a tap from a long press. Pointer down starts a timer, and Update fires
 * onLongPress once the press has lasted past durationThreshold seconds. A click fires onClick only
 * if that press did not already fire a long press. Releasing hides the shared ItemInfoUI, and
 * leaving the icon stops a pending long press. SetData fills the icon and count from ItemConfig
 * and keeps the name for SetItemName.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
public class AwardItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    public float durationThreshold = 1f;
    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();
    public Image _ico;
    public Text _num;
    public Transform _already;
    public Text _name;

    private bool isPointerDown = false;
    private bool longPressTriggered = false;

    private float timePressStarted;
    private string _itemname;

    void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            // The test is strictly greater and uses Time.time, so with the default of 1 the hold
            // must exceed one second of scaled game time.
            if (Time.time - timePressStarted > durationThreshold)
            {
                longPressTriggered = true;
                onLongPress.Invoke();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        // Reset on every press so that the previous press's long press does not block this press's
        // click.
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        ItemInfoUI.Instance.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving stops the timer but keeps longPressTriggered, so a long press that already fired
        // still blocks the click.
        isPointerDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (longPressTriggered == false)
        {
            onClick.Invoke();
        }
    }

    public void SetData(int id, int num)
    {
        var conf = ItemConfig.FinditemById(id);
        // An unknown id leaves the previous sprite and an empty name, but the count is still
        // written.
        if (conf != null)
        {
            _ico.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/Prop/{0}", conf.ico));
        }
        _num.text = num + string.Empty;
        _itemname = conf != null ? conf.name : string.Empty;
    }

    public void SetItemName()
    {
        _name.gameObject.SetActive(true);
        _name.text = _itemname;
    }

    public void SetAlready()
    {
        _already.gameObject.SetActive(true);
    }
}
