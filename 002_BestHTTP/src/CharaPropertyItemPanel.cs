/*
 * Battle panel that, every frame, shows an enlarged card for a field character the local player
 * long-presses, and hides it once the press stops qualifying. It also animates a card played by
 * the opponent. ShowCardInFiledItem is the entry for a played card. Opponent cards run
 * OppoUseCardDisplay, then ShowCard2 when the scale tween completes, then
 * UseCardInFieldSuccessToOver, which hides the card and spawns an effect. For the local player's
 * cards, the display either ends at once or does nothing. Failure and round-end messages shrink
 * the played card back to zero scale.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharaPropertyItemPanel : UISinglePanel
{

    private PoolBase _pool;

    /// <summary>
    /// Preview shown during a long press on a field character.
    /// </summary>
    public BattleCardInFiledItem BattleCardInFiledItem;

    /// <summary>
    /// Played-card view; it is hidden by scaling it to zero rather than deactivating it.
    /// </summary>
    public BattleCardInFiledItem UseCardInFieldItem;

    private List<CharaPropertyItem> _allItems = new List<CharaPropertyItem>();

    private Vector3 _tempVec;

    private float _posYOffset = -43;

    /// <summary>
    /// Keeps show and hide running once per press: Show returns while it is set, and Hide returns
    /// while it is clear.
    /// </summary>
    private bool _showBattleFieldCard = false;

    /// <summary>
    /// Target scale and resting position of the played card; the x of the position is multiplied by
    /// _fuHao to choose a side.
    /// </summary>
    private Vector3 _showCardScale = new Vector3(0.5f, 0.5f, 0.5f);

    private Vector3 _showCardPos = new Vector3(546, -225, 0);

    /// <summary>
    /// Player whose played card is on display; set back to 0 when the display ends or when the card
    /// is the local player's.
    /// </summary>
    private uint _playerIdShowCard;

    /// <summary>
    /// -1 for the local player and 1 for the opponent, so an opponent's card comes to rest at x 546
    /// and a local card at -546.
    /// </summary>
    private int _fuHao;

    /// <summary>
    /// Cleared when a card battle fails and when the local player's round ends; while set, a
    /// local-player card event finishes the display immediately.
    /// </summary>
    private bool _dragEnd;

    public override void OnLoad()
    {
        base.OnLoad();

        _pool = new ItemPool();
    }

    public override void Init()
    {
        base.Init();
        _showBattleFieldCard = false;
        UpdateUI();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_CHARACTER_APPEAR_FINISH.ToString(), OnCharacterAppearFinish);
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_ON_CHARACTER_START_MOVE.ToString(), OnCharacterStartMove);
        Messenger.AddListener<uint, int, int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), OnUseCard);
        Messenger.AddListener<uint, int, int>(MSG_UI.SHOW_BATTLE_CARD_TO_PREBATTLE.ToString(), OnBattleCardDragEnd);
        Messenger.AddListener<int>(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(), OnBattleCardBattleFailed);
        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
        Messenger.AddListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_CHARACTER_APPEAR_FINISH.ToString(), OnCharacterAppearFinish);
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_ON_CHARACTER_START_MOVE.ToString(), OnCharacterStartMove);
        Messenger.RemoveListener<uint, int, int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), OnUseCard);
        Messenger.RemoveListener<uint, int, int>(MSG_UI.SHOW_BATTLE_CARD_TO_PREBATTLE.ToString(), OnBattleCardDragEnd);
        Messenger.RemoveListener<int>(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(), OnBattleCardBattleFailed);
        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
        Messenger.RemoveListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        if (Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos.Count <= 0)
        {
            return;
        }
    }

    public void Update()
    {
        // All three conditions read the local player's character input: the same object must have
        // been held for at least the configured card time and still be the current long-touch
        // object. The mouse position passed along is in screen space.
        if (Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleInputTos[POOLOBJ_TYPE.CHARACTER].LongTouchSameObj != null && 
            Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleInputTos[POOLOBJ_TYPE.CHARACTER].LongTouchSameObjTiming >= GameConfig.Instance.BattleWatchCardParam.Battle_CardField_Card_Time &&
            Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].LongTouchObj == Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleInputTos[POOLOBJ_TYPE.CHARACTER].LongTouchSameObj)
        {
            ShowBattleFieldCard(Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleInputTos[POOLOBJ_TYPE.CHARACTER].LongTouchSameObj,Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleMouseInputCtrl.MousePosition);
        }
        else
        {
            HideBattleFieldCard();
        }
    }

    private void Add(CharacterBase character)
    {
        if (character == null)
        {
            return;
        }

        if (character.CharacterUtilData.CharacterType == CharacterType.GRAVE)
        {
            return;
        }
    }

    private void Remove(CharacterBase character)
    {
    }

    private void OnCharacterAppearFinish(CharacterBase character)
    {
        Add(character);
    }

    private void OnCharacterPropertyUpdate(CharacterBase character)
    {
    }

    private void OnCharacterStartMove(CharacterBase character)
    {
    }


    private void OnCharacterMoveEnd(CharacterBase character)
    {
    }


    private Vector3 SetItemLocalPos(Vector3 worldPos)
    {
        _tempVec = (Vector3)BattleUtil.GetUILocalPosFromScene(worldPos);
        _tempVec.y += _posYOffset;
        _tempVec.z = 0;
        return _tempVec;
    }


    private void HideBattleFieldCard()
    {
        if (!_showBattleFieldCard)
        {
            return;
        }
        BattleCardInFiledItem.Hide();
        _showBattleFieldCard = false;
    }

    /// <summary>
    /// The screen point is converted to a world point on the UI root through the UI camera. A press
    /// at world x &lt;= 0 puts the card 170 to the right and flags it as shown on the right;
    /// otherwise the card goes 170 to the left. If the conversion fails, the flag stays clear and
    /// the next frame tries again.
    /// </summary>
    private void ShowBattleFieldCard(IPoolObject obj, Vector3 vec)
    {
        if (_showBattleFieldCard)
        {
            return;
        }

        CharacterBase character = obj as CharacterBase;
        if (character != null)
        {
            Vector3 pos;
            bool right = false;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(UnitySingleton<UIRoot>.Instance.transform as RectTransform, vec, UnitySingleton<UIRoot>.Instance.UICamera, out pos))
            {

                if (pos.x <= 0)
                {
                    right = true;
                    pos += new Vector3(170f, 0, 0);
                }
                else
                {
                    right = false;
                    pos += new Vector3(-170f, 0, 0);
                }
                
                // The card is rebuilt from the character's card id and level; if it has no heroAtt
                // nothing is shown, but the flag is still set, so no retry happens until the press
                // is released.
                Card card = new Card(character.CharacterUtilData.CardId, (int)character.CharacterUtilData.LevelId, 0, false);
                if (card.heroAtt != null)
                {
                    if (right)
                    {
                        BattleCardInFiledItem.Show(card, 1f, true, true, character.BuffCtrl);
                    }
                    else
                    {
                        BattleCardInFiledItem.Show(card, 1f, true, false, character.BuffCtrl);
                    }
                    BattleCardInFiledItem.transform.DOKill();
                    // The scale comes from config, the world y is forced to 0, and then the local
                    // z is zeroed so the card sits on the UI plane.
                    BattleCardInFiledItem.transform.localScale = new Vector3(GameConfig.Instance.BattleWatchCardParam.Battle_CardField_Card_Scale, GameConfig.Instance.BattleWatchCardParam.Battle_CardField_Card_Scale, GameConfig.Instance.BattleWatchCardParam.Battle_CardField_Card_Scale);
                    (BattleCardInFiledItem.transform as RectTransform).position = new Vector3(pos.x,0,pos.z);
                    BattleCardInFiledItem.transform.localPosition = new Vector3(BattleCardInFiledItem.transform.localPosition.x, BattleCardInFiledItem.transform.localPosition.y, 0);
                }

                _showBattleFieldCard = true;
            }
        }
    }


    public void ShowCardInFiledItem(uint playerid, int cardId, int level)
    {
        RENMERIODebuger.LogError("ShowCardInFiledItem");
        // The sign is set before any branch, so every path below mirrors x by it.
        _fuHao = playerid == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? -1 : 1;
        _playerIdShowCard = playerid;
        // With _dragEnd set, the local player's card skips the animation: the effect plays at once
        // and the scene colour is restored.
        if (playerid == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id && _dragEnd)
        {
            UseCardInFieldSuccessToOver();
            _changeSceneColorOver();
            _playerIdShowCard = 0;
            return;
        }

        // Without a finished drag, the local player's own card shows nothing.
        if (playerid == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _playerIdShowCard = 0;
            return;
        }

        OppoUseCardDisplay(cardId, level);
    }


    public void OnUseCard(uint playerid, int cardId, int level)
    {
    }

    /// <summary>
    /// 敌方出牌
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="level"></param>
    private void OppoUseCardDisplay(int cardId, int level)
    {
        // Kills running tweens first, which stops a previous sequence's OnComplete from firing.
        // The card starts at x 750 at zero scale. Over 0.2 s it grows to half scale while moving
        // to (x + 10) * _fuHao, which is 556 for the opponent, and ShowCard2 then takes it to 546.
        UseCardInFieldItem.transform.DOKill();
        UseCardInFieldItem.transform.localPosition = new Vector3(750f, _showCardPos.y, 0);
        UseCardInFieldItem.transform.localScale = Vector3.zero;
        UseCardInFieldItem.transform.DOScale(_showCardScale, 0.2f).OnComplete<Tweener>(ShowCard2);
        UseCardInFieldItem.transform.DOLocalMove(new Vector3((_showCardPos.x + 10) * _fuHao, _showCardPos.y, _showCardPos.z), 0.2f);
        Card card = new Card(cardId, level, 0, false);
        UseCardInFieldItem.Show(card, 0.9f, false, true, null);
    }


    private void ShowCard2()
    {
        // A slow 2.65 s drift of the last 10 units, after which the finishing step runs.
        UseCardInFieldItem.transform.DOLocalMove(new Vector3(_showCardPos.x * _fuHao, _showCardPos.y, _showCardPos.z), 2.65f).OnComplete<Tweener>(UseCardInFieldSuccessToOver);
    }

    /// <summary>
    /// 动画结束 处理自己和敌方识别方式不同。
    /// </summary>
    public void UseCardInFieldSuccessToOver()
    {
        // Hides the card by zeroing its scale, then spawns the use-card effect under the same
        // parent at the card's local position and half scale.
        RENMERIODebuger.LogError("UseCardInFieldSuccessToOver");
        _playerIdShowCard = 0;
        UseCardInFieldItem.transform.DOKill();
        UseCardInFieldItem.transform.localScale = Vector3.zero;

        FxUtilData fxUtilData = new FxUtilData();
        FxBase fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxUseBattleCardPa.ToString(), fxUtilData) as FxBase;
        fx.transform.parent = UseCardInFieldItem.transform.parent;
        fx.transform.localPosition = UseCardInFieldItem.transform.localPosition;
        fx.transform.localScale = new Vector3(_showCardScale.x,_showCardScale.y,_showCardScale.z);
    }

    private void OnBattleCardDragEnd(uint playerid, int cardId, int level)
    {
    }

    /// <summary>
    /// The player id is not checked; any failure clears _dragEnd and shrinks the card over 0.2 s.
    /// </summary>
    private void OnBattleCardBattleFailed(int playerId)
    {
        _dragEnd = false;
        UseCardInFieldItem.transform.DOKill();
        UseCardInFieldItem.transform.DOScale(Vector3.zero, 0.2f);
    }

    private void _changeSceneColorStart()
    {
        BattleUtil.ChangeSceneColorStart();
    }

    private void _changeSceneColorOver()
    {
        BattleUtil.ChangeSceneColorOver();
    }

    /// <summary>
    /// Only the local player's round end clears _dragEnd and shrinks the played card.
    /// </summary>
    private void OnBattleRoundEnd(uint playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _dragEnd = false;
            UseCardInFieldItem.transform.DOScale(Vector3.zero, 0.2f);
        }
    }

    private void OnResetSkillOperate(bool butWatch)
    {
 
    }

}
