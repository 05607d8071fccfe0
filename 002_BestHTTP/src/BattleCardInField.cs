/*
 * Shows a played card on the battle field for a set time, then fades it out and hides it. SetData
 * builds the card view once and fills it, and Play starts the timer. Update starts the fade when
 * the configured time is reached, and OnComplete hides the object and fires the callback given to
 * Play.
 */
using DG.Tweening;
using UnityEngine;

public class BattleCardInField : MonoBehaviour
{
    public GameObject CardRoot;
    public OneCardItem OneCardItem;

    private bool _play;
    private System.Action _callback;
    private float _timing;
    private int _index;

    public void SetData(Card card)
    {
        if (OneCardItem == null)
        {
            // Created only on first use; later calls reuse the same view and just refresh its
            // data.
            GameObject oneCard = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true);
            OneCardItem = GameObject.Instantiate(oneCard).GetComponent<OneCardItem>();
            OneCardItem.SetBgRaycastTargetEnable(false);
            OneCardItem.transform.SetParent(CardRoot.transform);
            OneCardItem.transform.localScale = Vector3.one;
            OneCardItem.transform.localPosition = Vector3.zero;
            // First sibling, so the card draws beneath the other children of CardRoot.
            OneCardItem.transform.SetAsFirstSibling();
        }

        OneCardItem.SetData(card);
    }

    public void Play(System.Action callback)
    {
        _callback = callback;
        if (OneCardItem != null)
        {
            ToolUtils.SetLayer(OneCardItem.gameObject, LayerMask.NameToLayer("Character"));
        }
        gameObject.SetActive(true);
        _play = true;
        _timing = 0;

        if (_index != 0)
        {
            // A timer left from an earlier run is stopped and its handle cleared before the new
            // run starts.
            TimerManager.Instance.Stop(_index);
            _index = 0;
        }
    }

    private void Update()
    {
        if (_play)
        {
            _timing += Time.deltaTime;
            if (_timing >= GameConfig.Instance.BattleCharacterValue.BattleCardFieldExistDuration)
            {
                OneCardItem.SetColor(new Color(1, 1, 1, 0), false, GameConfig.Instance.BattleCharacterValue.BattleCardFieldAlphaDuration, OnComplete);
                // Cleared at once so the fade starts only one time per Play.
                _play = false;
            }
        }
    }

    private void OnComplete()
    {
        gameObject.SetActive(false);
        // Parked far out of view as well as deactivated.
        transform.localPosition = new Vector3(5000, 5000, 5000);

        if (_callback != null)
        {
            System.Action callback = _callback;
            // Cleared before the call so the callback runs only once per Play.
            _callback = null;
            callback();
        }
    }
}
