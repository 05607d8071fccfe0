/*
 * One button of the emoji fan: it shows the face's small picture, and a click sends that face's id
 * as an emoji chat to the opponent, raises the panel's send count and closes the fan.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleSmallFaceItem : MonoBehaviour
{
    public Image Image;
    public CanvasGroup Can;
    private BattleFaceConfig.battleface _data;
    private BattleSelectFacePanel _manager;

    public void SetData(BattleSelectFacePanel manager,BattleFaceConfig.battleface data)
    {
        _data = data;
        _manager = manager;
        Image.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(_data.PicPath1);
        Image.SetNativeSize();
    }

    public void Invoke_Click()
    {
        Singleton<ProxyChat>.Instance.REQ_Chat((int)Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, ""
                , MSG.ChatType.CT_Battle_emoji, _data.id.ToString(), (int)Singleton<ProxyRoom>.Instance.OppoPlayerId, 0, 0, 0, Singleton<ProxyRoom>.Instance.SocketType);
        _manager.CurSendCount++;
        _manager.CloseSmallFaceItems();
    }

    /// <summary>
    /// Fades only; BattleSelectFacePanel tweens the position.
    /// </summary>
    public void Appear()
    {
        Can.DOFade(1,0.18f);
    }

    public void DisAppear()
    {
        Can.DOFade(0, 0.18f);
    }
}
