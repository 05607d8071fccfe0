/*
 * Container for one player's deck display: Init stores the player id and shows SelfBac for the
 * local player or OppoBac for anyone else, and CardRoot is where card backs are parented.
 */
using DG.Tweening;
using UnityEngine;

public class CardHerpItem : MonoBehaviour
{

    public GameObject SelfBac;

    public GameObject OppoBac;

    public GameObject CardRoot;

    private uint _playerId;

    public void Init(uint playerId)
    {
        _playerId = playerId;
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id == _playerId)
        {
            SelfBac.gameObject.SetActive(true);
            OppoBac.gameObject.SetActive(false);
        }
        else
        {
            SelfBac.gameObject.SetActive(false);
            OppoBac.gameObject.SetActive(true);
        }
    }
}
