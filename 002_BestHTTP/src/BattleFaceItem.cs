/*
 * Shows one battle emoji: Play looks up the face config by the id carried in the chat text and
 * fades the picture and caption in. After two seconds it fades them out and tells the display
 * panel it is free.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MSG;

public class BattleFaceItem : MonoBehaviour
{
    public Image Image;
    public Text Text;
    public CanvasGroup Can;
    private BattleFaceDisplayPanel _manager;
    private float _timing;
    private bool _play;

    public void SetData(BattleFaceDisplayPanel manager)
    {
        _manager = manager;
        _play = false;
    }

    public void Appear()
    {
        Can.DOKill();
        Can.alpha = 0;
        Can.DOFade(1f, 0.18f);
    }

    public void Play(msg_ChatData chatData,Vector3 localScale)
    {
        // The chat content is parsed as an integer face id; text that is not a number makes
        // int.Parse throw.
        BattleFaceConfig.battleface battleface = BattleFaceConfig.FindbattlefaceById(int.Parse(chatData._centent));
        Image.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(battleface.PicPath2);
        Image.SetNativeSize();
        Text.text = TextUtil.GetBattleFaceText(battleface.id);
        Text.transform.localScale = localScale;
        Can.DOKill();
        Can.alpha = 0;
        Can.DOFade(1f, 0.18f);
        _play = true;
        _timing = 0f;
    }

    private void Update()
    {
        if (_play)
        {
            _timing += Time.deltaTime;
            if (_timing >= 2.0f)
            {
                _onComplete();
            }
        }
    }

    /// <summary>
    /// Clearing _play first stops Update from starting the fade-out again on later frames.
    /// </summary>
    private void _onComplete()
    {
        _play = false;
        Can.DOKill();
        Can.alpha = 1;
        Can.DOFade(0f, 0.18f).OnComplete(_onComplete2);
    }

    private void _onComplete2()
    {
        _manager.OnFaceItemComplete();
    }
}
